/*
 * Sends data to the NIMS web API by HTTP POST and returns the response body as text. NimsApi posts
 * a form string the caller has already encoded. runPost builds a multipart body from a key field
 * and a file read from disk. Both go through Post, which can replace the server part of the
 * address with ConfigManager.NimsServer, writes the bytes, and reads the reply as UTF-8.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace TalnoLio.Core
{
    /// <summary>
    ///  TalnoLioFunction
    ///  -------
    ///  NIMS(마약류통합관리시스템) 웹 API 호출.
    /// </summary>
    public static class TalnoLioFunction
    {
        #region public static string NimsApi(uri, postData)
        /// <summary>
        ///  form-urlencoded 로 POST 하고 응답 본문을 돌려준다.
        /// </summary>
        public static string NimsApi(string uri, string postData)
        {
            // The string is sent byte for byte after UTF-8 encoding, so the caller must already
            // have URL-escaped every key and value.
            byte[] body = Encoding.UTF8.GetBytes(postData);
            return Post(uri, "application/x-www-form-urlencoded", body);
        }
        #endregion

        #region public static string runPost(TestMode, k, FileName)
        /// <summary>
        ///  보고 파일을 multipart/form-data (key, file) 로 /api/upload_s.do 에 올린다.
        ///  TestMode 1 은 테스트 서버, 그 외는 운영 서버.
        /// </summary>
        public static string runPost(int TestMode, string k, string FileName)
        {
            // Only 1 selects the test host; 0, 2 or any other value goes to the production host.
            string uri = (TestMode == 1 ? "https://test.nims.or.kr" : "https://www.nims.or.kr") + "/api/upload_s.do";
            string boundary = "----TalnoLio" + DateTime.Now.Ticks.ToString("x");

            using (MemoryStream body = new MemoryStream())
            {
                Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"key\"\r\n\r\n" + k + "\r\n");
                // Only the file name, not its folder, goes into the part header, and the file
                // bytes follow unchanged under a fixed application/xml type.
                Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + Path.GetFileName(FileName) + "\"\r\nContent-Type: application/xml\r\n\r\n");
                byte[] file = File.ReadAllBytes(FileName);
                body.Write(file, 0, file.Length);
                // The leading CRLF ends the file part, and the trailing "--" marks the closing
                // boundary.
                Write(body, "\r\n--" + boundary + "--\r\n");
                return Post(uri, "multipart/form-data; boundary=" + boundary, body.ToArray());
            }
        }
        #endregion

        private static void Write(Stream pStream, string pText)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(pText);
            pStream.Write(bytes, 0, bytes.Length);
        }

        private static string Post(string uri, string contentType, byte[] body)
        {
            // 설정된 서버가 있으면 주소의 앞부분(scheme, host, port)만 바꾼다.
            string server = ConfigManager.NimsServer;
            if (!string.IsNullOrEmpty(server))
            {
                uri = server.TrimEnd('/') + new Uri(uri).PathAndQuery;
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "POST";
            request.ContentType = contentType;
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            // GetResponse throws WebException on an error status, so callers get an exception
            // instead of the error body.
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
