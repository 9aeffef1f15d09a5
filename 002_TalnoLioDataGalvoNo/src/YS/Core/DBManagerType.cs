namespace YS.Core
{
    /// <summary>
    ///  DB 종류. SQL Server 는 MSSQL 과 SQLClient 두 이름이 같은 값이다.
    ///  그 외(OleDb)는 Access 이다.
    /// </summary>
    public enum DBManagerType
    {
        MSSQL,
        SQLClient = MSSQL,
        OleDb
    }
}
