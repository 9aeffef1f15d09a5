using System.Data;

namespace YS.Core
{
    /// <summary>
    ///  EntityManager
    ///  -------
    ///  Provider 의 기반 클래스. DataRow 를 엔터티로 바꾼다.
    /// </summary>
    public abstract class EntityManager<T>
    {
        protected DBManager _pDBManager;

        /// <summary>
        ///  클래스 이름에서 "Provider" 를 뺀 이름 (WebProductProvider → WebProduct)
        /// </summary>
        protected string TypeNameNonProvider
        {
            get { return this.GetType().Name.Replace("Provider", string.Empty); }
        }

        public abstract T GetEntity(DataRow pDataRow);
    }
}
