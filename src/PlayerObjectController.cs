using Mirror;

/// <summary>
/// A player's identity: LazyFloodFill reads PlayerIDNumber, NameTag reads PlayerName.
/// </summary>
public class PlayerObjectController : NetworkBehaviour
{
    [SyncVar] public int PlayerIDNumber;
    [SyncVar] public string PlayerName;
}
