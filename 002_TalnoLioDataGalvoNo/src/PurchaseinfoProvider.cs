/*
 * Queries the purchaseinfo_pd_v2 endpoint of a remote HTTP API for purchase records and maps each
 * record row to a PurchaseinfoEntity. List chooses the test or production host from TestMode,
 * appends eight URL-encoded query values and returns the string from TalnoLioFunction.NimsApi as
 * it is. No database is involved, so the constructor stores nothing. GetEntity reads twenty-eight
 * named columns: it converts four quantity columns to double and the row number to int, and puts 0
 * or an empty string in place of DBNull.
 */
using System;
using System.Data;
using System.Net;
using YS.Core;
using TalnoLio.Entity.GalvoNo;
using TalnoLio.Core;

namespace TalnoLio.Data.GalvoNo
{
    public class PurchaseinfoProvider : EntityManager<PurchaseinfoEntity>
    {
        #region 생성자
        public PurchaseinfoProvider()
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
                string  bn,
                string  bc,
                string  sqtin,
                string  sdt,
                string  edt
            )
        {
            try
            {
                string Uri = string.Empty;
                // TestMode 1 selects the test host. Any other value selects the production host.
                if (TestMode == 1)
                { Uri = "https://test.nims.or.kr/api/purchaseinfo_pd_v2.do"; }
                else
                { Uri = "https://www.nims.or.kr/api/purchaseinfo_pd_v2.do"; }
                // bn, bc and sqtin narrow the search. sdt and edt set the date range. Values are
                // URL-encoded.
                string Param = $"k={WebUtility.UrlEncode(k)}&fg={WebUtility.UrlEncode(fg)}&pg={WebUtility.UrlEncode(pg)}&bn={WebUtility.UrlEncode(bn)}&bc={WebUtility.UrlEncode(bc)}&sqtin={WebUtility.UrlEncode(sqtin)}&sdt={WebUtility.UrlEncode(sdt)}&edt={WebUtility.UrlEncode(edt)}";

                // The result is the raw response string, and this method neither parses nor checks
                // it.
                return TalnoLioFunction.NimsApi(Uri, Param);
            }
            catch (ExceptionManager ex)
            {
                // An ExceptionManager raised inside NimsApi is passed on as it is, without being
                // wrapped a second time.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "List(TestMode, k, fg, pg, bn, bc, sqtin, sdt, edt))", ex);
            }
        }
        #endregion

        #region 메소드 재정의
        public override PurchaseinfoEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                // A null row gives a null entity.
                if (pDataRow == null)
                { return null; }
                else
                {
                    // Unlike ProductinfoProvider, numeric DBNull values become 0 here, so a
                    // missing quantity cannot be told apart from zero. ROW_NUM is converted with
                    // YSToInt32 rather than a direct cast. Text fields read with as String turn a
                    // non-string value into null, not into an empty string. All 28 column names
                    // must be present in the row's table, because a single missing name makes the
                    // indexer throw ArgumentException, which the catch below wraps.
                    return new PurchaseinfoEntity
                    {
                        ROW_NUM               = pDataRow["ROW_NUM"]                 is DBNull ? 0 :             pDataRow["ROW_NUM"].YSToInt32(),
                        HDR_DE                = pDataRow["HDR_DE"]                  is DBNull ? string.Empty :  pDataRow["HDR_DE"] as String,
                        BSSH_CD               = pDataRow["BSSH_CD"]                 is DBNull ? string.Empty :  pDataRow["BSSH_CD"] as String,
                        RPTR_ENTRPS_NM        = pDataRow["RPTR_ENTRPS_NM"]          is DBNull ? string.Empty :  pDataRow["RPTR_ENTRPS_NM"] as String,
                        PRDUCT_CD             = pDataRow["PRDUCT_CD"]               is DBNull ? string.Empty :  pDataRow["PRDUCT_CD"] as String,
                        PRDUCT_NM             = pDataRow["PRDUCT_NM"]               is DBNull ? string.Empty :  pDataRow["PRDUCT_NM"] as String,
                        MNF_NO                = pDataRow["MNF_NO"]                  is DBNull ? string.Empty :  pDataRow["MNF_NO"] as String,
                        MNF_SEQ               = pDataRow["MNF_SEQ"]                 is DBNull ? string.Empty :  pDataRow["MNF_SEQ"] as String,
                        MIN_DISTB_QY          = pDataRow["MIN_DISTB_QY"]            is DBNull ? 0 :             pDataRow["MIN_DISTB_QY"].YSToDouble(),
                        PRD_MIN_DISTB_UNIT    = pDataRow["PRD_MIN_DISTB_UNIT"]      is DBNull ? string.Empty :  pDataRow["PRD_MIN_DISTB_UNIT"] as String,
                        PRD_MIN_DISTB_QY      = pDataRow["PRD_MIN_DISTB_QY"]        is DBNull ? 0 :             pDataRow["PRD_MIN_DISTB_QY"].YSToDouble(),
                        PCE_QY                = pDataRow["PCE_QY"]                  is DBNull ? 0 :             pDataRow["PCE_QY"].YSToDouble(),
                        PRD_TOT_PCE_QY        = pDataRow["PRD_TOT_PCE_QY"]          is DBNull ? 0 :             pDataRow["PRD_TOT_PCE_QY"].YSToDouble(),
                        PRD_PCE_UNIT          = pDataRow["PRD_PCE_UNIT"]            is DBNull ? string.Empty :  pDataRow["PRD_PCE_UNIT"] as String,
                        STORGE_NO             = pDataRow["STORGE_NO"]               is DBNull ? string.Empty :  pDataRow["STORGE_NO"] as String,
                        STORGE_NM             = pDataRow["STORGE_NM"]               is DBNull ? string.Empty :  pDataRow["STORGE_NM"] as String,
                        BIZRNO                = pDataRow["BIZRNO"]                  is DBNull ? string.Empty :  pDataRow["BIZRNO"] as String,
                        PRD_SGTIN             = pDataRow["PRD_SGTIN"]               is DBNull ? string.Empty :  pDataRow["PRD_SGTIN"] as String,
                        PRD_VALID_DE          = pDataRow["PRD_VALID_DE"]            is DBNull ? string.Empty :  pDataRow["PRD_VALID_DE"] as String,
                        PCM_RPT_AT            = pDataRow["PCM_RPT_AT"]              is DBNull ? string.Empty :  pDataRow["PCM_RPT_AT"] as String,
                        USR_RPT_ID_NO         = pDataRow["USR_RPT_ID_NO"]           is DBNull ? string.Empty :  pDataRow["USR_RPT_ID_NO"] as String,
                        CHRG_NM               = pDataRow["CHRG_NM"]                 is DBNull ? string.Empty :  pDataRow["CHRG_NM"] as String,
                        CHRG_TEL_NO           = pDataRow["CHRG_TEL_NO"]             is DBNull ? string.Empty :  pDataRow["CHRG_TEL_NO"] as String,
                        REF_USR_RPT_ID_NO     = pDataRow["REF_USR_RPT_ID_NO"]       is DBNull ? string.Empty :  pDataRow["REF_USR_RPT_ID_NO"] as String,
                        PRTM_SE_NM            = pDataRow["PRTM_SE_NM"]              is DBNull ? string.Empty :  pDataRow["PRTM_SE_NM"] as String,
                        RPT_DE                = pDataRow["RPT_DE"]                  is DBNull ? string.Empty :  pDataRow["RPT_DE"] as String,
                        RPT_TY_NM             = pDataRow["RPT_TY_NM"]               is DBNull ? string.Empty :  pDataRow["RPT_TY_NM"] as String,
                        INDUTY_CD_NM          = pDataRow["INDUTY_CD_NM"]            is DBNull ? string.Empty :  pDataRow["INDUTY_CD_NM"] as String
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
