/*
 * Asks the reportinfo endpoint of a remote HTTP API about report records and maps rows to
 * ReportinfoEntity values carrying ROW_NUM, USR_RPT_ID_NO and RPT_AT. List builds the host from
 * TestMode, URL-encodes four query values and returns TalnoLioFunction.NimsApi's string unchanged.
 * No database is used, so the constructor stores nothing.
 */
using System;
using System.Data;
using System.Net;
using YS.Core;
using TalnoLio.Entity.GalvoNo;
using TalnoLio.Core;

namespace TalnoLio.Data.GalvoNo
{
    public class ReportinfoProvider : EntityManager<ReportinfoEntity>
    {
        #region 생성자
        public ReportinfoProvider()
        { 
            
        }
        #endregion

        #region 공개 메소드
        public string List
            (
                int     TestMode,
                string  k,
                string  pg,
                string  fg,
                string  ur
            )
        {
            try
            {
                string Uri = string.Empty;
                // TestMode 1 selects the test host. Every other value selects production.
                if (TestMode == 1)
                { Uri = "https://test.nims.or.kr/api/reportinfo.do"; }
                else
                { Uri = "https://www.nims.or.kr/api/reportinfo.do"; }
                // The query keys are ordered k, pg, fg, ur. Values are URL-encoded.
                string Param = $"k={WebUtility.UrlEncode(k)}&pg={WebUtility.UrlEncode(pg)}&fg={WebUtility.UrlEncode(fg)}&ur={WebUtility.UrlEncode(ur)}";

                // The raw response string goes back to the caller without any parsing here.
                return TalnoLioFunction.NimsApi(Uri, Param);
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "List(TestMode, k, pg, fg, ur)", ex);
            }
        }
        #endregion

        #region 메소드 재정의
        public override ReportinfoEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                if (pDataRow == null)
                { return null; }
                else
                {
                    // When the value is DBNull, ROW_NUM falls back to 0 and the two text fields
                    // fall back to an empty string. A non-string text value becomes null through
                    // the as cast.
                    return new ReportinfoEntity
                    {
                        ROW_NUM               = pDataRow["ROW_NUM"]               is DBNull ? 0 :             pDataRow["ROW_NUM"].YSToInt32(),
                        USR_RPT_ID_NO         = pDataRow["USR_RPT_ID_NO"]         is DBNull ? string.Empty :  pDataRow["USR_RPT_ID_NO"] as String,
                        RPT_AT                = pDataRow["RPT_AT"]                is DBNull ? string.Empty :  pDataRow["RPT_AT"] as String
                    };
                }
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any exception that is not an ExceptionManager, such as a missing column, is
                // wrapped with the method name.
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
        }
        #endregion
    }
}
