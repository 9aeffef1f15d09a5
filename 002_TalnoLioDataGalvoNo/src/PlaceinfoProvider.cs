/*
 * Calls a remote HTTPS endpoint through TalnoLioFunction.NimsApi and maps place rows into
 * PlaceinfoEntity objects. List chooses the test or the production endpoint from TestMode,
 * URL-encodes its five arguments into a query string, and returns NimsApi's string result.
 * GetEntity converts a DataRow on its own and does not depend on List. No DBManager is involved,
 * and errors are wrapped in ExceptionManager the same way as in PharmacyProvider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Net;
using YS.Core;
using TalnoLio.Core;
using TalnoLio.Entity.GalvoNo;

namespace TalnoLio.Data.GalvoNo
{
    public class PlaceinfoProvider : EntityManager<PlaceinfoEntity>
    {
        /// <summary>
        /// Takes no DBManager, since neither method here touches the database.
        /// </summary>
        public PlaceinfoProvider()
        {
        }

        public string List(int TestMode, string k, string fg, string pg, string bc, string ymd)
        {
            try
            {
                string url = string.Empty;
                // Only TestMode == 1 selects the test host; 0 or any other value goes to the
                // production host.
                if( TestMode == 1)
                {
                    url = "https://test.nims.or.kr/api/placeinfo_v1.do";
                }else{
                    url = "https://www.nims.or.kr/api/placeinfo_v1.do";
                }
                // The arguments are joined as key=value pairs in the fixed order k, fg, pg, bc,
                // ymd, and the values are URL-encoded.
                string param = string.Format("k={0}&fg={1}&pg={2}&bc={3}&ymd={4}",WebUtility.UrlEncode(k),WebUtility.UrlEncode(fg),WebUtility.UrlEncode(pg),WebUtility.UrlEncode(bc),WebUtility.UrlEncode(ymd));

                // Example: a k of "a b" is sent as k=a+b, because WebUtility.UrlEncode turns
                // spaces into plus signs. A null argument encodes to null, and string.Format
                // leaves that slot empty.
                return TalnoLioFunction.NimsApi(url, param);
            }
            catch (ExceptionManager)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "List(k, fg, pg, bc, ymd)", ex);
            }
        }

        /// <summary>
        /// ROW_NUM falls back to -1 for DBNull and is otherwise cast straight to int, so that
        /// column must hold an Int32; any other type makes the cast throw, and the error is
        /// wrapped. The other eight columns become string.Empty when DBNull.
        /// </summary>
        public override PlaceinfoEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                if (pDataRow == null) return null;

                return new PlaceinfoEntity
                {
                     BSSH_NM       = pDataRow["BSSH_NM"      ] is DBNull ? string.Empty : pDataRow["BSSH_NM"] as string
                    ,ROW_NUM       = pDataRow["ROW_NUM"      ] is DBNull ? -1           :   (int)pDataRow["ROW_NUM"]
                    ,BASS_ADRES    = pDataRow["BASS_ADRES"   ] is DBNull ? string.Empty : pDataRow["BASS_ADRES"] as string
                    ,USE_AT        = pDataRow["USE_AT"       ] is DBNull ? string.Empty : pDataRow["USE_AT"] as string
                    ,STORGE_SE_NM  = pDataRow["STORGE_SE_NM" ] is DBNull ? string.Empty : pDataRow["STORGE_SE_NM"] as string
                    ,STORGE_NO     = pDataRow["STORGE_NO"    ] is DBNull ? string.Empty : pDataRow["STORGE_NO"] as string
                    ,BASS_DTL_ADRES= pDataRow["BASS_DTL_ADRES"] is DBNull ? string.Empty : pDataRow["BASS_DTL_ADRES"] as string
                    ,BSSH_CD       = pDataRow["BSSH_CD"      ] is DBNull ? string.Empty : pDataRow["BSSH_CD"] as string
                    ,STORGE_NM     = pDataRow["STORGE_NM"    ] is DBNull ? string.Empty : pDataRow["STORGE_NM"] as string
                    
                };
            }
            catch (ExceptionManager)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
        }



    }
}
