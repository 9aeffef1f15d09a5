namespace GARLELOR
{
    /// <summary>
    /// 알파(1바이트) 사전: dic_kdcode[j] 원문 비트, huff_kdcode[j] 부호.
    /// </summary>
    public class alpha_dictionary_3
    {
        public string[] dic_kdcode;
        public string[] huff_kdcode;

        public void dictionary_setup()
        {
            dic_kdcode = dictionary_table.Alpha();
            huff_kdcode = dictionary_table.Codes(dic_kdcode.Length, 2);
        }
    }
}
