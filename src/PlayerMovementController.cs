using Mirror;

/// <summary>
/// The player's movement; LifeManager disables it at death and Respawn enables it again.
/// </summary>
public class PlayerMovementController : NetworkBehaviour
{
}
