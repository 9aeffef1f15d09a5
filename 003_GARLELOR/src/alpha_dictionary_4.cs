namespace GARLELOR
{
    /// <summary>
    /// 알파(1바이트) 사전: alpha_dictionary_3 와 같은 구성.
    /// </summary>
    public class alpha_dictionary_4 : alpha_dictionary_3
    {
    }
}
