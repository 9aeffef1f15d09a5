/*
 * Fetches product information from the productinfo_kd endpoint of a remote HTTP API and maps
 * product rows to ProductinfoEntity. List builds the endpoint address from TestMode, URL-encodes
 * its seven query values into one query string and hands both to TalnoLioFunction.NimsApi,
 * returning that call's string unchanged. The class takes no DBManager because neither method
 * touches a database. GetEntity does not depend on List: it reads a DataRow by column name, so it
 * needs a row whose table has every column it reads.
 */
using System;
using System.Data;
using System.Net;
using YS.Core;
using TalnoLio.Entity.GalvoNo;
using TalnoLio.Core;

namespace TalnoLio.Data.GalvoNo
{
    public class ProductinfoProvider : EntityManager<ProductinfoEntity>
    {
        #region 생성자
        public ProductinfoProvider()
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
                string  ymd,
                string  fg2,
                string  p,
                string  pn
            )
        {
            try
            {
                string Uri = string.Empty;
                // TestMode 1 selects the test host. Every other value, including 0 and negative
                // numbers, selects the production host for the same path.
                if (TestMode == 1)
                { Uri = "https://test.nims.or.kr/api/productinfo_kd.do"; }
                else
                { Uri = "https://www.nims.or.kr/api/productinfo_kd.do"; }
                // Values are URL-encoded, and otherwise callers must supply them in the form
                // the endpoint expects. An empty argument still sends its key, with no value after
                // the '='.
                string Param = $"k={WebUtility.UrlEncode(k)}&fg={WebUtility.UrlEncode(fg)}&pg={WebUtility.UrlEncode(pg)}&ymd={WebUtility.UrlEncode(ymd)}&fg2={WebUtility.UrlEncode(fg2)}&p={WebUtility.UrlEncode(p)}&pn={WebUtility.UrlEncode(pn)}";

                // Exceptions from NimsApi, such as a network failure, reach the catch blocks
                // below.
                return TalnoLioFunction.NimsApi(Uri, Param);
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "List(k, fg, pg, ymd, fg2, p, pn)", ex);
            }
        }
        #endregion

        #region 메소드 재정의
        public override ProductinfoEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                // A null row gives a null entity rather than an exception.
                if (pDataRow == null)
                { return null; }
                else
                {
                    // Missing numeric values default to -1 rather than 0, so callers can tell an
                    // absent PRD_MIN_DISTB_QY or PRD_TOT_PCE_QY from a real zero. ROW_NUM uses a
                    // direct (int) cast, which only works when the column holds a boxed int; a
                    // long or string throws InvalidCastException, which is wrapped below. 마약향정 and
                    // 중점일반 copy the same NRCD_SE_NM and PRTM_SE_NM columns that fill the fields of
                    // those names. Every column named here, including 제품유통단위 and 제품낱개단위, must
                    // exist, because the DataRow indexer throws ArgumentException on an unknown
                    // name.
                    return new ProductinfoEntity
                    {
                        ROW_NUM               = pDataRow["ROW_NUM"]               is DBNull ? -1 :                    (int)pDataRow["ROW_NUM"],
                        PRDUCT_CD             = pDataRow["PRDUCT_CD"]             is DBNull ? string.Empty :          pDataRow["PRDUCT_CD"] as String,
                        PRDUCT_NM             = pDataRow["PRDUCT_NM"]             is DBNull ? string.Empty :          pDataRow["PRDUCT_NM"] as String,
                        PRDLST_MST_CD         = pDataRow["PRDLST_MST_CD"]         is DBNull ? string.Empty :          pDataRow["PRDLST_MST_CD"] as String,
                        NRCD_SE_NM            = pDataRow["NRCD_SE_NM"]            is DBNull ? string.Empty :          pDataRow["NRCD_SE_NM"] as String,
                        PRTM_SE_NM            = pDataRow["PRTM_SE_NM"]            is DBNull ? string.Empty :          pDataRow["PRTM_SE_NM"] as String,
                        PRD_MIN_DISTB_QY      = pDataRow["PRD_MIN_DISTB_QY"]      is DBNull ? -1 :                    pDataRow["PRD_MIN_DISTB_QY"].YSToDouble(),
                        STD_PACKNG_STLE_NM    = pDataRow["STD_PACKNG_STLE_NM"]    is DBNull ? string.Empty :          pDataRow["STD_PACKNG_STLE_NM"] as String,
                        PRD_TOT_PCE_QY        = pDataRow["PRD_TOT_PCE_QY"]        is DBNull ? -1 :                    pDataRow["PRD_TOT_PCE_QY"].YSToDouble(),
                        PCE_CO_UNIT_NM        = pDataRow["PCE_CO_UNIT_NM"]        is DBNull ? string.Empty :          pDataRow["PCE_CO_UNIT_NM"] as String,
                        RGS_DT                = pDataRow["RGS_DT"]                is DBNull ? string.Empty :          pDataRow["RGS_DT"] as String,
                        UPD_DT                = pDataRow["UPD_DT"]                is DBNull ? string.Empty :          pDataRow["UPD_DT"] as String,
                        마약향정               = pDataRow["NRCD_SE_NM"]            is DBNull ? string.Empty :          pDataRow["NRCD_SE_NM"] as String,
                        중점일반               = pDataRow["PRTM_SE_NM"]            is DBNull ? string.Empty :          pDataRow["PRTM_SE_NM"] as String,
                        제품유통단위            = pDataRow["제품유통단위"]           is DBNull ? string.Empty :          pDataRow["제품유통단위"] as String,
                        제품낱개단위            = pDataRow["제품낱개단위"]           is DBNull ? string.Empty :          pDataRow["제품낱개단위"] as String
                    };
                }
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any exception other than ExceptionManager, including the cast and column-name
                // failures above, is wrapped with the method name.
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
        }
        #endregion
    }
}
