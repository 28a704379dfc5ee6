/*
 * Loads the Game scene, creates players with Program.Jugador and checks the Arrow pointer, the
 * cursor, the name tags and the respawn panel. The tests steer the mouse through
 * Input.mousePosition and the keyboard through Input.heldKeys, then advance the scene with
 * Engine.RunFrames. Screen points are built with the player's own camera, so they match what the
 * scene computes.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : EngineTest
{
    [Fact]
    public void PointerSitsNormaUnitsTowardTheMouseTurnedToIt()
    {
        SceneManager.LoadScene("Game");
        GameObject jugador = Program.Jugador(1, "Ana", true);
        Camera cam = jugador.GetComponentInChildren<Camera>();
        Transform puntero = GameObject.Find("Arrow").transform;

        // The expected point (2.4, 1.8) lies 3 units from the origin along (4, 3), a direction
        // whose length is 5.
        Input.mousePosition = RectTransformUtility.WorldToScreenPoint(cam, new Vector3(4, 3));
        Engine.RunFrames(1);
        Assert.Equal(2.4f, puntero.position.x, 3);
        Assert.Equal(1.8f, puntero.position.y, 3);
        // -53.13 degrees about the forward axis: the pointer's up faces the mouse.
        Assert.Equal(-0.4472f, puntero.rotation.z, 3);
        // These are the sine and cosine of half that angle, -26.57 degrees, as
        // Quaternion.AngleAxis builds them.
        Assert.Equal(0.8944f, puntero.rotation.w, 3);
        Assert.False(Cursor.visible);
        Engine.DrawGizmos();
        // The stub's ToString formats print whole values without decimals, which this text relies
        // on.
        Assert.Contains("wire sphere at (3, 3, 0), radius 2, RGBA(0, 0, 0, 1)", Log);

        // With the mouse on the player, the pointer keeps its last position and a message is
        // logged.
        Input.mousePosition = RectTransformUtility.WorldToScreenPoint(cam, jugador.transform.position);
        Engine.RunFrames(1);
        Assert.Equal(2.4f, puntero.position.x, 3);
        Assert.Contains("Mouse at the player position", Log);

        Input.heldKeys.Add(KeyCode.Escape);
        Engine.RunFrames(1);
        // Input is static, so the key is released to keep it from staying held in later frames or
        // tests.
        Input.heldKeys.Clear();
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void PointerIsHiddenForAnotherPlayer()
    {
        SceneManager.LoadScene("Game");
        // With false as the last argument, no Arrow object is found after a frame.
        Program.Jugador(2, "Bea", false);
        Engine.RunFrames(1);

        Assert.Null(GameObject.Find("Arrow"));
    }

    [Fact]
    public void NameTagShowsTheNameAndFollowsTheLocalPlayersTarget()
    {
        SceneManager.LoadScene("Game");
        GameObject local = Program.Jugador(1, "Ana", true);
        GameObject otro = Program.Jugador(2, "Bea", false);
        otro.transform.position = new Vector3(7, 7);
        Canvas canvas = Program.Lienzo();
        local.GetComponent<NameTag>().TagSpawn();
        otro.GetComponent<NameTag>().TagSpawn();
        Engine.RunFrames(1);

        // The canvas children follow the order of the TagSpawn calls, local player first.
        TextMeshProUGUI[] etiquetas = Enumerable.Range(0, 2).Select(i => canvas.transform.GetChild(i).GetComponent<TextMeshProUGUI>()).ToArray();
        Assert.Equal(new[] { "Ana", "Bea" }, etiquetas.Select(e => e.text));
        Vector3 objetivo = RectTransformUtility.WorldToScreenPoint(local.GetComponentInChildren<Camera>(), GameObject.Find("Target").transform.position);
        // Positions are compared as strings, so they need only match at the stub's two-decimal
        // precision.
        Assert.Equal(objetivo.ToString(), etiquetas[0].rectTransform.position.ToString());
        // The other player's tag sits at that player's world position, not at a screen point.
        Assert.Equal("(7, 7, 0)", etiquetas[1].rectTransform.position.ToString());
    }

    [Fact]
    public void DeathOpensTheRespawnPanelAndItsButtonRestoresThePlayer()
    {
        SceneManager.LoadScene("Game");
        GameObject jugador = Program.Jugador(1, "Ana", true);
        Canvas canvas = Program.Lienzo();
        LifeManager vida = jugador.GetComponent<LifeManager>();
        vida.life = 0;
        Engine.RunFrames(2);

        Assert.Null(GameObject.Find("Model"));
        Assert.Null(GameObject.Find("Arrow"));
        Assert.False(jugador.GetComponent<PlayerMovementController>().enabled);
        // The canvas's single child is the respawn panel.
        Assert.Equal(1, canvas.transform.childCount);

        canvas.gameObject.GetComponentInChildren<Respawn>().respawnButtonClick();
        Assert.Equal(vida.maxLife, vida.life);
        Assert.NotNull(GameObject.Find("Model"));
        Assert.NotNull(GameObject.Find("Arrow"));
        Assert.True(jugador.GetComponent<PlayerMovementController>().enabled);
        // After respawn, x lies between 0 and 4 and y is a whole number.
        Assert.InRange(jugador.transform.position.x, 0, 4);
        Assert.Equal((float)Mathf.RoundToInt(jugador.transform.position.y), jugador.transform.position.y);
        Assert.Equal(0, canvas.transform.childCount);
        Assert.Null(GameObject.Find("RespawnPanel(Clone)"));
    }
}
