using System;

namespace YS.Core
{
    /// <summary>
    ///  ExceptionManager
    ///  -------
    ///  발생한 클래스와 메소드 이름을 담아 원래 예외를 감싼다.
    /// </summary>
    public class ExceptionManager : Exception
    {
        public ExceptionManager(object sender, string method, Exception inner)
            : base(string.Format("{0}.{1}: {2}", sender == null ? string.Empty : sender.GetType().Name, method, inner == null ? string.Empty : inner.Message), inner)
        {
        }
    }
}
