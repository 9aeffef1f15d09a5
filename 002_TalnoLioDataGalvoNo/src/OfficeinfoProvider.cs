/*
 * Builds a query string for a remote office-lookup endpoint and returns the text reply from
 * TalnoLioFunction.NimsApi. Separately, it maps a DataRow carrying office columns into an
 * OfficeinfoEntity. The two members share no state: List never reads a DataRow, and GetEntity
 * never calls the endpoint.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;

using TalnoLio.Core;
using YS.Core;
using TalnoLio.Entity.GalvoNo;

namespace TalnoLio.Data.GalvoNo
{
    /// <summary>
    ///  OfficeinfoProvider
    ///  -------
    ///  약국개설(NIMS API)
    /// 
    /// </summary>
    public class OfficeinfoProvider : EntityManager<OfficeinfoEntity>
    {
        #region public OfficeinfoProvider()

        /// <summary>
        /// No database manager is stored here, so nothing in this class runs a database query; List
        /// only talks to the remote endpoint.
        /// </summary>
        public OfficeinfoProvider()
        {
        }
        #endregion

        #region public string List(TestMode, k, pg, fg, onm, ocd, adr)

        /// <summary>
        ///  NIMS담당자
        /// </summary>
        /// <param name="TestMode">테스트 서버(1), 운영 서버(그 외)</param>
        /// <param name="k">(필수) 사용자 식별값(임시)</param>
        /// <param name="pg">(권장) 페이지번호(기본값: 1)</param>
        /// <param name="fg">(권장) 약국(0), 의원(1), 전체(2)(기본값: 2)</param>
        /// <param name="onm">(권장) 기관명</param>
        /// <param name="ocd">(권장) 기관코드의 일부</param>
        /// <param name="adr">(권장) 주소의 일부</param>
        public String List(int TestMode, string k, string pg, string fg, string onm, string ocd, string adr)
        {
            try
            {
                String url = String.Empty;
                // Only TestMode 1 selects the test host; any other value, such as 0 or 2, goes to
                // the production host.
                if (TestMode == 1)
                {
                    url = "https://test.nims.or.kr/api/officeinfo.do";
                }
                else
                {
                    url = "https://www.nims.or.kr/api/officeinfo.do";
                }
                // Each value is URL-encoded on its own before joining, so a space in onm becomes
                // '+' and an '&' in adr becomes %26 instead of splitting the query. A null
                // argument encodes to null, which string.Format renders as an empty value, e.g.
                // "ocd=&".
                string parameters = string.Format("k={0}&pg={1}&fg={2}&onm={3}&ocd={4}&adr={5}", WebUtility.UrlEncode(k), WebUtility.UrlEncode(pg), WebUtility.UrlEncode(fg), WebUtility.UrlEncode(onm), WebUtility.UrlEncode(ocd), WebUtility.UrlEncode(adr));
                return TalnoLioFunction.NimsApi(url, parameters);
            }
            catch (ExceptionManager pExceptionManager)
            {
                throw pExceptionManager;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped with this provider and a method label, so callers
                // only ever see ExceptionManager from this method.
                throw new ExceptionManager(this, "List(k, pg, fg, onm, ocd, adr)", ex);
            }
        }
        #endregion


        #region public OfficeinfoEntity GetEntity(DataRow pDataRow)

        /// <param name="pDataRow">DataRow</param>
        public override OfficeinfoEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                // A null row gives a null entity, not an empty one.
                if (pDataRow == null) return null;

                // DBNull columns become String.Empty, and a non-string value becomes null through
                // 'as'. A column name missing from the row makes the DataRow indexer throw, which
                // the catch below wraps.
                OfficeinfoEntity pOfficeinfoEntity = new OfficeinfoEntity()
                {
                    OF_CD = pDataRow["OF_CD"] is DBNull ? String.Empty : pDataRow["OF_CD"] as String,
                    OF_NM = pDataRow["OF_NM"] is DBNull ? String.Empty : pDataRow["OF_NM"] as String,
                    UP_OF_NM = pDataRow["UP_OF_NM"] is DBNull ? String.Empty : pDataRow["UP_OF_NM"] as String,
                    TOP_OF_NM = pDataRow["TOP_OF_NM"] is DBNull ? String.Empty : pDataRow["TOP_OF_NM"] as String,
                    BASS_ADRES = pDataRow["BASS_ADRES"] is DBNull ? String.Empty : pDataRow["BASS_ADRES"] as String,
                    BASS_DTL_ADRES = pDataRow["BASS_DTL_ADRES"] is DBNull ? String.Empty : pDataRow["BASS_DTL_ADRES"] as String,

                };

                return pOfficeinfoEntity;
            }
            catch (ExceptionManager pExceptionManager)
            {
                throw pExceptionManager;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
        }
        #endregion

    }
}
