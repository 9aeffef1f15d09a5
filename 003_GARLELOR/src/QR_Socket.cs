using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions; // 정규표현식
using System.Linq;

using System.Threading.Tasks;   // 비동기화 변환

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GARLELOR
{
    /// <summary>
    /// A TCP client that reconnects on certain errors and logs what it sends and receives to the
    /// console.
    /// </summary>
    public class QR_Socket

    {
        /// <summary>
        /// 서버 주소 : 본인 PC
        /// </summary>
        string HOST = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).HostName;

        /// <summary>
        /// Connects to this machine's own host name on a fixed port.
        /// </summary>
        int PORT = 9080;
        Socket clientSock = null;

        // Receive data from C# Socket
        Socket cbSock;                              // 접속 소켓 만들기
        /// <summary>
        /// Must be allocated by forms() before a connect, or BeginReceive gets a null buffer.
        /// </summary>
        byte[] recvBuffer;
        private const int MAXSIZE = 4096;
        private const int RETRY_DELAY = 1000;       // 재접속 대기 (ms)

        // 초기화
        public void forms() // Window_Loaded
        {
            recvBuffer = new byte[MAXSIZE];
            Doconnect(); // 첫 화면을 열자마자 서버에 요청
        }

        // 서버 접속 시도
        public void Doconnect()
        {
            if (clientSock != null) clientSock.Close(); // 이전 소켓 정리
            clientSock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            BeginConnect();
        }
        // 비동기식 접속
        public void BeginConnect()
        {
            Console.WriteLine("서버 접속 대기중..");
            try
            {
                // A synchronous SocketException starts a new socket and tries again after
                // RETRY_DELAY, off this call stack.
                clientSock.BeginConnect(HOST, PORT, new AsyncCallback(ConnectCallBack), clientSock);
            }
            catch(SocketException e)
            {
                Console.WriteLine("서버접속 실패 : " + e.NativeErrorCode);
                Task.Delay(RETRY_DELAY).ContinueWith(t => Doconnect());
            }
        }
        // 접속 완료 후 호출될 콜백 
        public void ConnectCallBack(IAsyncResult IAR)
        {
            try
            {
                Socket _c = (Socket)IAR.AsyncState;
                // A failed connect throws its own error here.
                _c.EndConnect(IAR);
                System.Net.IPEndPoint _localIp = (System.Net.IPEndPoint)_c.RemoteEndPoint;
                Console.WriteLine("서버 접송 성공 : " + _localIp.Address);

                // 서버 접속 완료하였으면 서버로 부터 메시지 받을 준비하기
                cbSock = _c;
                cbSock.BeginReceive(recvBuffer, 0, recvBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceiveCallBack), cbSock);
            }
            catch (SocketException e)
            {
                // Every failed connect retries after RETRY_DELAY, with a new socket.
                Console.WriteLine("서버 접속 실패 CallBack : " + e.Message);
                Task.Delay(RETRY_DELAY).ContinueWith(t => Doconnect());
            }
        }

        // 문자열 보내기
        public void BeginSend(string message)
        {
            try
            {
                if (clientSock.Connected)
                {
                    // Sent as UTF-8, while replies are decoded as UTF-16 below.
                    byte[] sendBuf = new UTF8Encoding().GetBytes(message);  // message 변환
                    clientSock.BeginSend(sendBuf, 0, sendBuf.Length, SocketFlags.None, new AsyncCallback(SendCallBack), message); ;

                }
            }
            catch (SocketException e)
            {
                Console.WriteLine("전송 에러 : " + e.Message);
            }
        }

        // 문자열 전송 후 호출될 콜백함수
        public void SendCallBack(IAsyncResult IAR)
        {
            string _m = (string)IAR.AsyncState;
            try
            {
                clientSock.EndSend(IAR);
            }
            catch (SocketException e)
            {
                Console.WriteLine("전송 에러 : " + e.Message);
                return;
            }
            Console.WriteLine("전송 완료 CallBack : " + _m);
        }

        // 메시지 수신 콜백함수 호출
        public void Receive()
        {
            cbSock.BeginReceive(recvBuffer, 0, recvBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceiveCallBack), cbSock);
        }

        // 수신 콜백
        public void OnReceiveCallBack(IAsyncResult IAR)
        {
            try
            {
                Socket _c = (Socket)IAR.AsyncState;
                int recv = _c.EndReceive(IAR);
                if (recv != 0)
                {
                    // A reply split across reads can cut a UTF-16 character in half.
                    string _m = System.Text.Encoding.Unicode.GetString(recvBuffer, 0, recv);
                    Console.WriteLine("수신 : " + _m);
                    Receive(); // 리시브 재 요청 처리
                }
                // A zero-byte read means the server closed the connection, so no read is posted.
            }
            catch (SocketException e)
            {
                if (e.SocketErrorCode == SocketError.ConnectionReset)
                {
                    // Retries on connection reset only, with a new socket.
                    Doconnect();
                }
            }
        }

        // 클릭 이벤트
        public void click1()
        {
            // 서버 요청
            BeginSend("This is Test Message From Client");
        }

        public void showMessage(string message, string netmessage)
        {
            Console.WriteLine(message + netmessage);
        }
    }
}
