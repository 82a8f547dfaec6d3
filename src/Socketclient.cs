/*
 * Button handler that connects over TCP to port 8009 at ip, sends the score text as UTF-8, closes
 * the socket, then shows succeed for five seconds. Connect and Send run inside the click callback,
 * so the frame waits until they return.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Net.Sockets;
using System.Net;



public class Socketclient : MonoBehaviour 
{
 
    public GameObject score_G;
    public GameObject succeed;
    public string ip = "203.0.113.10";
    public void Start()
    {
        Button btn = gameObject.GetComponent<Button>();
        btn.onClick.AddListener(SendScore);
    }
    public void SendScore()
    {
        Text text = score_G.GetComponent<Text>();
        //创建socket对象
        Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        //用点点分十进制的ip地址实例化一个ip地址对象
        IPAddress address = IPAddress.Parse(ip);
        //实例化一个端口对象
        EndPoint endpoint = new IPEndPoint(address, 8009);
        //连接服务器
        socket.Connect(endpoint);
        //发送字符串给服务器
        string str = text.text;
        // No length prefix or terminator is added, so the receiver can tell where the text ends
        // only when the connection closes.
        socket.Send(System.Text.Encoding.UTF8.GetBytes(str));
        socket.Close();
        StartCoroutine(ShowSucceed());
    }
    IEnumerator ShowSucceed()
    {
        
        // The object is hidden again after five seconds only while this component's coroutine
        // keeps running.
        succeed.SetActive(true);
        yield return new WaitForSeconds(5);
        succeed.SetActive(false);
    }

}
