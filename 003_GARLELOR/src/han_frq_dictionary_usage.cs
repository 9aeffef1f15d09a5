namespace GARLELOR
{
    /// <summary>
    /// 용법 한글 사전: han_frq_dic_utf8[j] 원문 비트, han_frq_dic_BL_beta_usage[j] 부호.
    /// </summary>
    public class han_frq_dictionary_usage
    {
        public string[] han_frq_dic_utf8;
        public string[] han_frq_dic_BL_beta_usage;

        public void dictionary_setup()
        {
            han_frq_dic_utf8 = dictionary_table.Hangul(11172);
            han_frq_dic_BL_beta_usage = dictionary_table.Codes(han_frq_dic_utf8.Length, 8);
        }
    }
}
