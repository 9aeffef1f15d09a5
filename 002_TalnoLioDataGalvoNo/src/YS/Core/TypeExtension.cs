using System;

namespace YS.Core
{
    /// <summary>
    ///  형변환 확장 메소드. null 과 DBNull 은 0 이다.
    /// </summary>
    public static class TypeExtension
    {
        public static int YSToInt32(this object pValue)
        {
            return (pValue == null || pValue is DBNull) ? 0 : Convert.ToInt32(pValue);
        }

        public static double YSToDouble(this object pValue)
        {
            return (pValue == null || pValue is DBNull) ? 0 : Convert.ToDouble(pValue);
        }
    }
}
