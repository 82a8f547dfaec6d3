using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine.UI;
/// <summary>
/// Button handler that reads text from the server and shows it as the score until the server closes
/// the connection or sends nothing for half a second.
/// </summary>
public class socketyanzheng : MonoBehaviour 
{
    public Text score;
    public GameObject Die_Text;
    public string ip = "203.0.113.10";
    IEnumerator Die()
    {
        Die_Text.SetActive(true);
        yield return new WaitForSeconds(3);
        Die_Text.SetActive(false);
    } 
    void Start () 
    {
        Button btn = gameObject.GetComponent<Button>();
        btn.onClick.AddListener(ReceiveScore);
    }
    public void ReceiveScore()
    {
        Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        //用点点分十进制的ip地址实例化一个ip地址对象
        IPAddress address = IPAddress.Parse(ip); //这是服务器的ip
        //实例化一个端口对象
        EndPoint endpoint = new IPEndPoint(address, 8008);//这是服务器的端口   这里的ip端口没有服务器，自己需要新建服务器
        //连接服务器
        socket.Connect(endpoint);
        byte[] buffer = new byte[1024];
        //从socket中接受数据到缓冲区，返回值代表 读到的字节数
        try
        {
            // Poll waits at most half a second for data, so a server that keeps the connection open
            // stalls the game no longer than that; a count of 0 means it has closed.
            while (socket.Poll(500000, SelectMode.SelectRead))
            {
                int count = socket.Receive(buffer);
                if (count == 0)
                {
                    break;
                }
                // A multibyte UTF-8 character split across two reads decodes incorrectly.
                string str = Encoding.UTF8.GetString(buffer, 0, count);
                // A nonzero count always decodes to a nonempty string, so this branch is taken
                // whenever data arrives.
                if(str.Length != 0)
                {
                    score.text = str;
                }
                else
                {
                    StartCoroutine(Die());
                }
                
            }
        }
        catch
        {
            { Debug.Log("shibai"); }
        }
        socket.Close();
        
    }

}
