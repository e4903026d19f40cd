using System.Collections.Generic;
using UnityEngine;
using Xunit;

// One class, so that the tests share the one scene in turn.
public class GameTests
{
    public GameTests()
    {
        // xUnit makes a new instance for each test, so this empties the scene, pending invokes,
        // clock and mouse state before every test.
        Host.clear();
    }

    [Fact]
    public void colorsWrapAndRandomOnesComeFromTheList()
    {
        ColorManager colors = Scene.colors();
        List<Color> list = colors.colorList;
        // With two colours, the asserts expect next to give the second colour, then wrap to the
        // first, and previous to wrap back to the second.
        Assert.Equal(list[1], colors.getNextColor());
        Assert.Equal(list[0], colors.getNextColor());
        Assert.Equal(list[1], colors.getPreviousColor());
        HashSet<Color> taken = new HashSet<Color>();
        for (int i = 0; i < 100; i++)
            taken.Add(colors.getRandomColor());
        Assert.Equal(2, taken.Count);
    }

    [Fact]
    public void cellMassDecaysAndSizeRefreshes()
    {
        DenemePlayer cell = Scene.cell();
        Rigidbody body = cell.GetComponent<Rigidbody>();
        float start = cell.mass;
        Assert.Equal("12345", cell.name);
        Assert.InRange(start, 5, 49);
        // The starting mass is a whole number from 5 to 49.
        Assert.Equal((int)start, start);
        Host.frames();
        Assert.Equal(start * 0.995f, cell.mass, 4);
        Assert.Equal(5.02f, body.drag, 2);
        Assert.Equal(1.004f, body.mass, 3);

        cell.gameObject.SendMessage("OnBecameInvisible");
        body.drag = 0;
        cell.addMass(1);
        // With drag cleared, the refresh shows on the 49th frame and not before.
        Host.frames(48);
        Assert.Equal(0, body.drag);
        Host.frames();
        Assert.Equal(5.02f, body.drag, 2);
    }

    [Fact]
    public void cellButtonsSteerAndPush()
    {
        DenemePlayer cell = Scene.cell();
        Rigidbody body = cell.GetComponent<Rigidbody>();
        Host.click(0);
        // The click is read in OnGUI, after FixedUpdate and the physics step, so any push from it
        // only acts in the second frame.
        Host.frames(2);
        Quaternion path = cell.attackPath.transform.localRotation;
        Assert.Equal(-0.7071f, path.y, 4);
        // One push of 15 for one step, then one drag step. With mass 1 and drag 5 this would be
        // 0.3 × 0.9 = 0.27.
        Assert.Equal(15 * Host.step / body.mass * (1 - body.drag * Host.step), body.velocity.z, 4);
        cell.goToDirection(Vector3.zero);
        Assert.Equal(path, cell.attackPath.transform.localRotation);
        Host.click(1);
        Host.frames();
        Assert.True(body.velocity.z < -5);
    }

    [Fact]
    public void userCellStartsAndIsResetWhenDisabled()
    {
        DenemePlayer cell = Scene.cell();
        // The mass text is hidden first, so the later assert shows that playerStart turns it on.
        cell.massText.SetActive(false);
        Assert.Equal("12345", cell.playerStart());
        Assert.True(cell.massText.activeSelf);
        cell.addMass(2.5f);
        Assert.Equal(12.5f, cell.mass);

        cell.goToDirection(Vector3.forward);
        cell.gameObject.SetActive(false);
        Host.frames(60);
        Assert.Equal(Vector3.zero, cell.direction);
        Assert.Equal(1, cell.mass);
        Assert.Equal("00000", cell.name);
        Assert.False(cell.massText.activeSelf);
    }

    [Fact]
    public void aRoundIsSteeredPushesARivalAndEndsASecondAfterAFall()
    {
        MyPlayer ball = Scene.arena(out Player rival);
        Rigidbody body = ball.GetComponent<Rigidbody>();
        Host.frames();
        Assert.Equal(new Vector3(0, 1.8f, -20), ball.transform.position);
        Host.mouse(100, 100, true);
        Host.mouse(100, 100, false);
        Assert.Equal(GameStates.IN_GAME, GameManager.instance.gameState);
        ball.transform.rotation = Quaternion.identity;
        // A press with no drag leaves the direction zero and the rotation untouched.
        Host.mouse(100, 100, true);
        Assert.Equal(Vector3.zero, ball.direction);
        Assert.Equal(Quaternion.identity, ball.transform.rotation);
        float speed = body.velocity.x;
        Host.mouse(300, 100, true, 2);
        Assert.Equal(Vector3.right, ball.direction);
        // 0.7071 on y is the quarter turn about Y from +Z to +X.
        Assert.Equal(0.7071f, ball.transform.rotation.y, 4);
        Assert.True(body.velocity.x > speed);
        Assert.Equal(new Vector3(ball.transform.position.x, 10, ball.transform.position.z - 20), Camera.main.transform.position);

        Vector3 before = body.velocity;
        ball.OnCollisionEnter(new Collision { gameObject = new GameObject("Wall") });
        Assert.Equal(before, body.velocity);
        ball.OnCollisionEnter(new Collision { gameObject = rival.gameObject });
        Assert.Same(ball, rival.lastBeenHitBy);
        Assert.Equal(2, rival.canDropTimer);
        Assert.Equal(9, rival.gameObject.layer);
        // rival.direction is (-1, 0, 0) and hitPower is 10, so the ball's velocity gains (-10, 0,
        // 0).
        Assert.Equal(before + rival.direction * ball.hitPower, body.velocity);

        ball.transform.position = new Vector3(2, 0.1f, -15);
        Host.frames();
        Assert.True(ball._particleSystem.isPlaying);
        Assert.Equal(new Vector3(ball.transform.position.x, 0.1f, -15), ball._particleSystem.transform.position);
        Assert.Equal(GameStates.MAIN_MENU, GameManager.instance.gameState);
        ball.transform.rotation = Quaternion.identity;
        // The button is still held from the drag, so there is no new press to start a round, and
        // the steering stays as it was.
        Host.mouse(-300, 100, true, 48);
        Assert.Equal(Vector3.right, ball.direction);
        Assert.Equal(Quaternion.identity, ball.transform.rotation);
        // This is the 50th frame since the fall, 50 × 0.02 = 1 second, and the ball is back at the
        // start and kinematic.
        Host.frames();
        Assert.Equal(new Vector3(0, 1.8f, -20), ball.transform.position);
        Assert.True(body.isKinematic);
        Assert.Equal(0.7071f, ball.transform.rotation.y, 4);
        ball.resetPosition(Vector3.right);
        Assert.Equal(Vector3.right, ball.transform.position);
    }
}
