/*
 * xUnit tests drive the scene that Scene.Load builds through Scene.Run commands. They check the
 * player's animator values, the velocities, the score text, the camera, the platform positions and
 * the panels. Each test gets a new class instance, so the constructor reloads "scenes01", clearing
 * the static scene and coroutine lists that every test shares. The network tests open their own
 * loopback listeners on ports 8009 and 8008 in place of the score server.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        Application.loader = Scene.Load;
        Application.LoadLevel("scenes01");
    }

    static Animator Animator => Scene.Player.GetComponent<Animator>();

    [Fact]
    public void StillTouchChargesUpToMaxAndReleaseLaunches()
    {
        Scene.Run("hold 5");
        Assert.Equal(5, Animator.GetFloat("IsPressure"));
        Scene.Run("hold 10");
        // Fifteen frames of holding in all leave the pressure at 10, the maximum the test expects.
        Assert.Equal(10, Animator.GetFloat("IsPressure"));
        Scene.Run("wait 1");
        Assert.Equal(new Vector3(0, 0, 13), Scene.Player.GetComponent<Rigidbody>().velocity);
        Assert.False(Animator.GetBool("OnGround"));
        Scene.Run("hit Ground");
        // After landing, two held frames followed by one moved frame give a forward velocity of 5.
        Scene.Run("hold 2");
        Scene.Run("move 1");
        Assert.Equal(new Vector3(0, 0, 5), Scene.Player.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void LandingSpawnsPlatformAheadMovesCameraAndScores()
    {
        for (int i = 0; i < 20; i++)
        {
            Vector3 from = Scene.Platform().transform.position, camera = Camera.main.transform.position;
            Scene.Run("hit Ground");
            GameObject platform = Scene.Platform();
            float z = platform.transform.position.z - from.z;
            Assert.Equal("Ground", platform.name);
            // Each landing creates a platform 10 to 19 units further on, moves the camera forward
            // by the same z and adds 3 to the score: "3" when i is 0 and "60" when i is 19.
            Assert.InRange(z, 10, 19);
            Assert.Equal(camera + new Vector3(0, 0, z), Camera.main.transform.position);
            Assert.Equal((3 * i + 3).ToString(), Scene.Score.text);
        }
        // Landing 13 units ahead of the platform's position raises the score by only 1, from 60 to
        // 61.
        Scene.Player.transform.position = Scene.Platform().transform.position + new Vector3(0, 1, 13);
        Scene.Player.SendMessage("OnCollisionEnter", new Collision { gameObject = Scene.Platform() });
        Assert.Equal("61", Scene.Score.text);
    }

    [Fact]
    public void StartWritesPositionAndDieLoadsSceneAgain()
    {
        string path = Application.dataPath + "/Resources/Mytext.txt";
        // The file is deleted first, so its contents prove that the load itself writes the
        // player's start position.
        File.Delete(path);
        Application.LoadLevel("scenes01");
        Assert.Equal("(0.0, 1.0, 0.0)", File.ReadAllText(path));
        Assert.Equal("0", Scene.Score.text);
        Scene.Run("hit Ground");
        // Hitting an object tagged die reloads the scene, so Scene.Score is the new Text showing
        // "0" instead of "3", and the camera is back at its start.
        Scene.Run("hit die");
        Assert.Equal("0", Scene.Score.text);
        Assert.Equal(new Vector3(0, 5, -10), Camera.main.transform.position);
    }

    [Fact]
    public void ObstacleTurnsBackAndForward()
    {
        Rigidbody body = Scene.AI.GetComponent<Rigidbody>();
        Assert.Equal(10, body.velocity.z);
        Scene.Run("ai return_bord");
        Assert.Equal(-10, body.velocity.z);
        Scene.Run("ai go_bord");
        Assert.Equal(10, body.velocity.z);
    }

    [Fact]
    public void PlayerStopsWhilePanelShows()
    {
        MonoBehaviour script = Scene.Player.GetComponent<player>();
        Scene.Succeed.SetActive(true);
        // Ten frames with the Succeed panel active are enough for stop_Player to disable the
        // player script, and ten more with the panel hidden re-enable it.
        Scene.Run("wait 1");
        Assert.False(script.enabled);
        Scene.Succeed.SetActive(false);
        Scene.Run("wait 1");
        Assert.True(script.enabled);
    }

    [Fact]
    public void UploadSendsScoreAndShowsSucceedFor5Seconds()
    {
        // With nothing listening on 8009, the click throws SocketException out of Run, and the
        // panel stays hidden.
        Assert.ThrowsAny<SocketException>(() => Scene.Run("click upload"));
        Assert.False(Scene.Succeed.activeSelf);
        TcpListener server = new(IPAddress.Loopback, 8009);
        server.Start();
        Scene.Run("click upload");
        using TcpClient client = server.AcceptTcpClient();
        server.Stop();
        byte[] buffer = new byte[16];
        Assert.Equal("0", Encoding.UTF8.GetString(buffer, 0, client.GetStream().Read(buffer)));
        // After 4.9 s the panel still shows, and after 5.1 s it is hidden.
        Scene.Run("wait 49");
        Assert.True(Scene.Succeed.activeSelf);
        Scene.Run("wait 2");
        Assert.False(Scene.Succeed.activeSelf);
    }

    [Fact]
    public void VerifyShowsWhatServerSends()
    {
        TcpListener server = new(IPAddress.Loopback, 8008);
        server.Start();
        // The verify click blocks until the server replies, so it runs on its own task while the
        // test accepts the connection, writes "42" and then waits up to 5000 ms for the click to
        // finish.
        Task click = Task.Factory.StartNew(() => Scene.Run("click verify"), TaskCreationOptions.LongRunning);
        using (TcpClient client = server.AcceptTcpClient())
        {
            client.GetStream().Write(Encoding.UTF8.GetBytes("42"));
            Assert.True(click.Wait(5000));
        }
        server.Stop();
        Assert.Equal("42", Scene.Score.text);
    }
}
