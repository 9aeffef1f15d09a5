using System.Configuration;

namespace TalnoLio.Core
{
    /// <summary>
    ///  ConfigManager
    ///  -------
    ///  응용 프로그램 설정 파일(appSettings)의 값.
    /// </summary>
    public static class ConfigManager
    {
        /// <summary>
        ///  암호화 키 (appSettings "SecurityKey")
        /// </summary>
        public static string SecurityKey
        {
            get { return ConfigurationManager.AppSettings["SecurityKey"]; }
        }

        /// <summary>
        ///  NIMS 서버 (appSettings "NimsServer", 예: http://127.0.0.1:8089).
        ///  값이 있으면 NIMS 요청의 경로와 질의는 그대로 두고 이 서버로 보낸다. 없으면 Provider 의 주소 그대로.
        /// </summary>
        public static string NimsServer
        {
            get { return ConfigurationManager.AppSettings["NimsServer"]; }
        }
    }
}
