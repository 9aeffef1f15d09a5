namespace GARLELOR
{
    public partial class han_frq_dictionary_drug_name
    {
        /// 약품명 한글 사전을 채운다 (두 배열 모두 37347 개).
        public void dictionary_setup()
        {
            han_frq_dic_utf8_drugname = dictionary_table.Hangul(han_frq_dic_utf8_drugname.Length);
            han_frq_dic_BL_beta_drugname = dictionary_table.Codes(han_frq_dic_utf8_drugname.Length, 9);
        }
    }
}
