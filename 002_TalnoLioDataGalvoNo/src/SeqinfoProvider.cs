/*
 * Queries the seqinfo endpoint of a remote HTTP API and maps the result rows to SeqinfoEntity,
 * with PRDUCT_CD, PRDUCT_NM, MNF_NO, MNF_SEQ and PRD_VALID_DE. List picks the host from TestMode
 * and hands a URL-encoded query string to TalnoLioFunction.NimsApi, returning its string
 * unchanged. No database is used.
 */
using System;
using System.Data;
using System.Net;
using YS.Core;
using TalnoLio.Entity.GalvoNo;
using TalnoLio.Core;

namespace TalnoLio.Data.GalvoNo
{
    public class SeqinfoProvider : EntityManager<SeqinfoEntity>
    {
        #region 생성자
        public SeqinfoProvider()
        { 
            
        }
        #endregion

        #region 공개 메소드
        public string List
            (
                int     TestMode,
                string  k,
                string  fg,
                string  p,
                string  pg,
                string  t,
                string  ymd
            )
        {
            try
            {
                string Uri = string.Empty;
                // TestMode 1 selects the test host. Any other value selects the production host.
                if (TestMode == 1)
                { Uri = "https://test.nims.or.kr/api/seqinfo.do"; }
                else
                { Uri = "https://www.nims.or.kr/api/seqinfo.do"; }
                // Six query values are sent, each URL-encoded. A null argument encodes to null,
                // which interpolates as an empty string, so its key is still sent with nothing
                // after the '='.
                string Param = $"k={WebUtility.UrlEncode(k)}&fg={WebUtility.UrlEncode(fg)}&p={WebUtility.UrlEncode(p)}&pg={WebUtility.UrlEncode(pg)}&t={WebUtility.UrlEncode(t)}&ymd={WebUtility.UrlEncode(ymd)}";

                // The response is returned as a plain string, without parsing.
                return TalnoLioFunction.NimsApi(Uri, Param);
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "List(k, fg, p, pg, t, ymd)", ex);
            }
        }
        #endregion

        #region 메소드 재정의
        public override SeqinfoEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                if (pDataRow == null)
                { return null; }
                else
                {
                    // ROW_NUM defaults to -1 and is unboxed with a direct (int) cast, so a column
                    // of any type other than int throws InvalidCastException, which the catch
                    // below wraps. The text columns default to empty strings.
                    return new SeqinfoEntity
                    {
                        ROW_NUM               = pDataRow["ROW_NUM"]               is DBNull ? -1 :                (int)pDataRow["ROW_NUM"],
                        PRDUCT_CD             = pDataRow["PRDUCT_CD"]             is DBNull ? string.Empty :      pDataRow["PRDUCT_CD"] as String,
                        PRDUCT_NM             = pDataRow["PRDUCT_NM"]             is DBNull ? string.Empty :      pDataRow["PRDUCT_NM"] as String,
                        MNF_NO                = pDataRow["MNF_NO"]                is DBNull ? string.Empty :      pDataRow["MNF_NO"] as String,
                        MNF_SEQ               = pDataRow["MNF_SEQ"]               is DBNull ? string.Empty :      pDataRow["MNF_SEQ"] as String,
                        PRD_VALID_DE          = pDataRow["PRD_VALID_DE"]          is DBNull ? string.Empty :      pDataRow["PRD_VALID_DE"] as String
                    };
                }
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Exceptions other than ExceptionManager are wrapped with this provider and the
                // method label.
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
        }
        #endregion
    }
}
