using System;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using YS.Core;
using TalnoLio.Entity.GalvoNo;
using TalnoLio.Core;

namespace TalnoLio.Data.GalvoNo
{
	/// <summary>
	/// 약국목록 조회
	/// </summary>
	/// <remarks>약국목록 조회.</remarks>
	public class BsshinfoProvider : EntityManager<TalnoLio.Entity.GalvoNo.BsshinfoEntity>
    {
        public BsshinfoProvider()
        {

        }

        #region <<<< List >>>>
		/// <summary>
		/// 약국목록
		/// </summary>
		/// <remarks>약국목록.</remarks>
		/// <param name="k">nims_key</param>
		/// <param name="fg">
        /// 가맹점구분 전체=00 약국=20 한약국=22 조제약국=23
        /// 전체=00
        /// 약국=20
        /// 한약국=22
        /// 조제약국=23
        /// </param>
		/// <param name="pg">페이지번호</param>
		/// <param name="bi">
        /// 업종별 약국구분 전체=00 약국=20 병원=50 보건기관=60 한약방=78 약업사=80 확인불가=9
        /// 전체=00
        /// 약국=20
        /// 병원=50
        /// 보건기관=60
        /// 한약방=78
        /// 약업사=80
        /// 확인불가=9
        /// </param>
		/// <param name="hp">
        /// 파트너 약국 여부
        /// y=조회 안함(전체약국조회)
        /// n = 파트너 미가입약국 조회
        /// </param>
		/// <param name="bn">약국이름</param>
		/// <param name="bc">
        /// 약국기관코드 약국관리번호(NIMS에서 부여한 고유번호)
        /// 입력시 파라메터가 전달되면 약국기관 코드 한개의 약국만을 조회하고 약국코드에 대한 정확한 값을 입력하지 않았으나 조회하고자 하면 오류 code:203 "검색된 값이 없습니다."
        /// 그러므로 약국기관 코드를 조회하고자 하는 경우 파라메터에 정보가 없도록 전송하여야 함.
        /// </param>
		/// <param name="ymd">
        /// 입력일자 약국의 정보 입력일자(YYYY-MM-DD) 입력일 이후에 정보가 수정 및 삭제되어도 실시간으로 반영
        /// 가입 하고자 하는 경우 파라메터에 정보가 없도록 전송하여야 함.
        /// </param>
		/// <returns>약국목록</returns>
		public string List(int TestMode
                        , string k
                        , string fg
                        , string pg
                        , string bi
                        , string hp
                        , string bn
                        , string bc
                        , string ymd)
        {
            try
            {
                #region <<<< 약국목록 조회 >>>>
                string url = string.Empty;
                // Only a TestMode of exactly 1 selects the test server. Any other value, including
                // 0, 2 or a negative number, sends the request to the live server.
                if (TestMode == 1)
                {
                    //--// 개발
                    url = "https://test.nims.or.kr/api/bsshinfo_st_v1.do";
                }
                else
                {
                    //--// 실서버
                    url = "https://www.nims.or.kr/api/bsshinfo_st_v1.do";
                }
                // All eight keys are always sent in this fixed order, even when a value is empty,
                // which produces pairs such as "bc=". Values are URL-encoded, and otherwise the
                // caller must pass them in the form the service expects. For example, pg
                // is the page number as text, and bc and ymd are left empty to mean "no filter".
                string param = string.Format("k={0}&fg={1}&pg={2}&bi={3}&hp={4}&bn={5}&bc={6}&ymd={7}"
                                            , WebUtility.UrlEncode(k)
                                            , WebUtility.UrlEncode(fg)
                                            , WebUtility.UrlEncode(pg)
                                            , WebUtility.UrlEncode(bi)
                                            , WebUtility.UrlEncode(hp)
                                            , WebUtility.UrlEncode(bn)
                                            , WebUtility.UrlEncode(bc)
                                            , WebUtility.UrlEncode(ymd)
                                            );

                // The service response is returned as a raw string and is not parsed here.
                // Converting rows into entities is done separately through GetEntity.
                return TalnoLioFunction.NimsApi(url, param);
                #endregion
            }
            catch (ExceptionManager ex)
            {
                // An ExceptionManager raised further down is passed on as is, so it is not wrapped
                // a second time.
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a URL formatting error or a network error, is wrapped
                // together with this method's signature text so the source can be identified.
                throw new ExceptionManager(this, "List(k, fg, pg, bi, hp, bn, bc, ymd)", ex);
            }
        }
        #endregion

        #region <<<< GetEntity >>>>
		/// <summary>
		/// DataRow to Entity
		/// </summary>
		/// <remarks>쿼리 결과를 엔터티로 변경한다.</remarks>
		/// <param name="pDataRow">Entity로 변경할 데이터열을 포함하는 DataRow</param>
		/// <returns>BsshinfoEntity</returns>
		public override TalnoLio.Entity.GalvoNo.BsshinfoEntity GetEntity(DataRow pDataRow)
		{
            try
            {
                // A null row produces a null entity, not an empty one, so callers must check for
                // null before using the result.
                if(pDataRow == null) return null;
	
                TalnoLio.Entity.GalvoNo.BsshinfoEntity oBsshinfo = new TalnoLio.Entity.GalvoNo.BsshinfoEntity();

                // A database null becomes an empty string. A missing column throws, and that error
                // is wrapped by the handler below. Because of "as string", a value stored in any
                // non-string type becomes null rather than being converted.
                oBsshinfo.BSSH_CD           = pDataRow["BSSH_CD"] is DBNull             ? string.Empty : pDataRow["BSSH_CD"] as string;             //약국번호
				oBsshinfo.BSSH_NM           = pDataRow["BSSH_NM"] is DBNull             ? string.Empty : pDataRow["BSSH_NM"] as string;             //약국
				oBsshinfo.INDUTY_NM         = pDataRow["INDUTY_NM"] is DBNull           ? string.Empty : pDataRow["INDUTY_NM"] as string;           //업종
				oBsshinfo.HDNT_CD           = pDataRow["HDNT_CD"] is DBNull             ? string.Empty : pDataRow["HDNT_CD"] as string;             //본점코드
				oBsshinfo.HDNT_NM           = pDataRow["HDNT_NM"] is DBNull             ? string.Empty : pDataRow["HDNT_NM"] as string;             //본점
				oBsshinfo.BIZRNO            = pDataRow["BIZRNO"] is DBNull              ? string.Empty : pDataRow["BIZRNO"] as string;              //사업자번호
				oBsshinfo.RPRSNTV_NM        = pDataRow["RPRSNTV_NM"] is DBNull          ? string.Empty : pDataRow["RPRSNTV_NM"] as string;          //대표자
				oBsshinfo.CHRG_NM           = pDataRow["CHRG_NM"] is DBNull             ? string.Empty : pDataRow["CHRG_NM"] as string;             //담당자
				oBsshinfo.HPTL_NO           = pDataRow["HPTL_NO"] is DBNull             ? string.Empty : pDataRow["HPTL_NO"] as string;             //약국전화번호
				oBsshinfo.TEL_NO            = pDataRow["TEL_NO"] is DBNull              ? string.Empty : pDataRow["TEL_NO"] as string;              //약국전화번호
				oBsshinfo.JOIN_YN           = pDataRow["JOIN_YN"] is DBNull             ? string.Empty : pDataRow["JOIN_YN"] as string;             //가맹점 여부
				oBsshinfo.BSSH_STTUS_NM     = pDataRow["BSSH_STTUS_NM"] is DBNull       ? string.Empty : pDataRow["BSSH_STTUS_NM"] as string;       //약국상태
				oBsshinfo.PRMISN_NO         = pDataRow["PRMISN_NO"] is DBNull           ? string.Empty : pDataRow["PRMISN_NO"] as string;			//약국인허가번호

                return oBsshinfo;
            }
            catch (ExceptionManager ex)
            {
                // ExceptionManager is rethrown unchanged, in the same way as in List.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
		}
        #endregion

	}
}
