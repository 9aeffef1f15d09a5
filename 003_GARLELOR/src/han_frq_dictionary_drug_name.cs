/*
 * Parallel 37347-entry tables: bit strings matched against UTF-8 input, and codes written on a
 * match.
 */
namespace GARLELOR
{
	public partial class han_frq_dictionary_drug_name
	{		
		public string[] han_frq_dic_utf8_drugname = new string[37347];
		public string[] han_frq_dic_BL_beta_drugname = new string[37347];
		public han_frq_dictionary_drug_name()
		{
		}
	}
}
