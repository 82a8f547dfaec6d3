// Stands in for the game's score server on this machine: keeps the score that a client sends on
// port 8009 and sends it to each client on port 8008, then closes that connection.
using System.Net;
using System.Net.Sockets;
using System.Text;

string score = "";
TcpListener upload = new(IPAddress.Loopback, 8009), verify = new(IPAddress.Loopback, 8008);
upload.Start();
verify.Start();
_ = Task.Run(() =>
{
    while (true)
    {
        using TcpClient client = verify.AcceptTcpClient();
        client.GetStream().Write(Encoding.UTF8.GetBytes(score));
    }
});
while (true)
{
    using TcpClient client = upload.AcceptTcpClient();
    byte[] buffer = new byte[1024];
    score = Encoding.UTF8.GetString(buffer, 0, client.GetStream().Read(buffer));
    Console.WriteLine("score " + score);
}
