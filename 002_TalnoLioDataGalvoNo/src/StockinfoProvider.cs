/*
 * Reads stock holdings from the stockinfo_pd_v2 endpoint of a remote HTTP API and maps stock rows
 * to StockinfoEntity. List picks the host from TestMode, appends five URL-encoded query values and
 * returns the string from TalnoLioFunction.NimsApi. GetEntity reads seventeen columns: three
 * quantities as doubles, ROW_NUM as int and the rest as strings. Where a value is DBNull it uses 0
 * or an empty string instead.
 */
using System;
using System.Data;
using System.Net;
using YS.Core;
using TalnoLio.Entity.GalvoNo;
using TalnoLio.Core;

namespace TalnoLio.Data.GalvoNo
{
    public class StockinfoProvider : EntityManager<StockinfoEntity>
    {
        #region 생성자
        public StockinfoProvider()
        { 
            
        }
        #endregion

        #region 공개 메소드
        public string List
            (
                int     TestMode,
                string  k,
                string  fg,
                string  pg,
                string  p,
                string  fg2
            )
        {
            try
            {
                string Uri = string.Empty;
                // TestMode 1 selects the test host. Every other value, including 0, selects
                // production.
                if (TestMode == 1)
                { Uri = "https://test.nims.or.kr/api/stockinfo_pd_v2.do"; }
                else
                { Uri = "https://www.nims.or.kr/api/stockinfo_pd_v2.do"; }
                // Values are URL-encoded, in the order the endpoint's query keys are written.
                string Param = $"k={WebUtility.UrlEncode(k)}&fg={WebUtility.UrlEncode(fg)}&pg={WebUtility.UrlEncode(pg)}&p={WebUtility.UrlEncode(p)}&fg2={WebUtility.UrlEncode(fg2)}";

                // Nothing here parses the reply, so callers receive exactly the string NimsApi
                // returns.
                return TalnoLioFunction.NimsApi(Uri, Param);
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "List(TestMode, k, fg, pg, p)", ex);
            }
        }
        #endregion

        #region 메소드 재정의
        public override StockinfoEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                // A null row gives a null entity rather than an exception.
                if (pDataRow == null)
                { return null; }
                else
                {
                    // MIN_DISTB_INVT_QY, PRD_TOT_PCE_QY and PCE_INVT_QY go through YSToDouble, and
                    // ROW_NUM goes through YSToInt32. Each of these falls back to 0 on DBNull. The
                    // other thirteen columns become empty strings on DBNull, or null if the value
                    // is not a string. All seventeen names must exist in the row's table, or the
                    // indexer throws ArgumentException. The trailing comma after HDR_DE is allowed
                    // in C# object initializers, so another field can be added below it.
                    return new StockinfoEntity
                    {
                        ROW_NUM               = pDataRow["ROW_NUM"]               is DBNull ? 0 :            pDataRow["ROW_NUM"].YSToInt32(),
                        STORGE_NO             = pDataRow["STORGE_NO"]             is DBNull ? string.Empty : pDataRow["STORGE_NO"] as String,
                        STORGE_NM             = pDataRow["STORGE_NM"]             is DBNull ? string.Empty : pDataRow["STORGE_NM"] as String,
                        PRDUCT_CD             = pDataRow["PRDUCT_CD"]             is DBNull ? string.Empty : pDataRow["PRDUCT_CD"] as String,
                        PRDUCT_NM             = pDataRow["PRDUCT_NM"]             is DBNull ? string.Empty : pDataRow["PRDUCT_NM"] as String,
                        MNF_NO                = pDataRow["MNF_NO"]                is DBNull ? string.Empty : pDataRow["MNF_NO"] as String,
                        MNF_SEQ               = pDataRow["MNF_SEQ"]               is DBNull ? string.Empty : pDataRow["MNF_SEQ"] as String,
                        PRD_VALID_DE          = pDataRow["PRD_VALID_DE"]          is DBNull ? string.Empty : pDataRow["PRD_VALID_DE"] as String,
                        MIN_DISTB_INVT_QY     = pDataRow["MIN_DISTB_INVT_QY"]     is DBNull ? 0 :            pDataRow["MIN_DISTB_INVT_QY"].YSToDouble(),
                        PRTM_SE_CD            = pDataRow["PRTM_SE_CD"]            is DBNull ? string.Empty : pDataRow["PRTM_SE_CD"] as String,
                        STORGE_SE_NM          = pDataRow["STORGE_SE_NM"]          is DBNull ? string.Empty : pDataRow["STORGE_SE_NM"] as String,
                        PRD_MIN_DISTB_UNIT    = pDataRow["PRD_MIN_DISTB_UNIT"]    is DBNull ? string.Empty : pDataRow["PRD_MIN_DISTB_UNIT"] as String,
                        PRD_TOT_PCE_QY        = pDataRow["PRD_TOT_PCE_QY"]        is DBNull ? 0 :            pDataRow["PRD_TOT_PCE_QY"].YSToDouble(),
                        PCE_INVT_QY           = pDataRow["PCE_INVT_QY"]           is DBNull ? 0 :            pDataRow["PCE_INVT_QY"].YSToDouble(),
                        PRD_PCE_UNIT          = pDataRow["PRD_PCE_UNIT"]          is DBNull ? string.Empty : pDataRow["PRD_PCE_UNIT"] as String,
                        DDLN_YM               = pDataRow["DDLN_YM"]               is DBNull ? string.Empty : pDataRow["DDLN_YM"] as String,
                        HDR_DE                = pDataRow["HDR_DE"]                is DBNull ? string.Empty : pDataRow["HDR_DE"] as String,
                    };
                }
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Anything other than ExceptionManager is wrapped with the method name.
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
        }
        #endregion
    }
}
