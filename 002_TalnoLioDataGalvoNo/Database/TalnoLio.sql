-- 약국 프로그램 로컬 데이터베이스 (SQL Server / Access 공용 스키마)
-- 일괄 처리 구분은 GO. WebProduct 와 두 프로시저는 SQL Server 의 제품 데이터베이스 용이다.

CREATE TABLE [약사정보] (
    [약사코드] VARCHAR(4) NOT NULL,
    [암호화약사주민번호] VARCHAR(32),
    [약사명] VARCHAR(10),
    [비고] VARCHAR(100),
    [UP_Date] DATETIME,
    [DEL_Date] DATETIME,
    [Del_Chk] INT,
    [패스워드] VARCHAR(20),
    [로그인권한] INT,
    [약사면허번호] VARCHAR(10),
    [아이디] VARCHAR(20),
    [오류횟수] INT,
    [전화번호] VARCHAR(20),
    [핸드폰번호] VARCHAR(20),
    [마약류아이디] VARCHAR(20),
    [암호화여부] INT,
    PRIMARY KEY ([약사코드])
);

CREATE TABLE [약국정보] (
    [약국명] VARCHAR(30),
    [약사명] VARCHAR(12),
    [요양기관번호] VARCHAR(20),
    [암호화약사주민번호] VARCHAR(32),
    [사업자번호] VARCHAR(20),
    [업태] VARCHAR(30),
    [종목] VARCHAR(30),
    [전화번호] VARCHAR(14),
    [팩스번호] VARCHAR(14),
    [우편번호] VARCHAR(7),
    [사업주소1] VARCHAR(150),
    [사업주소2] VARCHAR(150),
    [연합회지부] VARCHAR(10),
    [EDiid] VARCHAR(20),
    [암호화Edipass] VARCHAR(32),
    [산재요양기관번호] VARCHAR(9),
    [보훈병원등록번호] VARCHAR(10),
    [작성자] VARCHAR(20),
    [암호화작성자주민번호] VARCHAR(32),
    [수진자ID] VARCHAR(20),
    [암호화수진자Pws] VARCHAR(32),
    [은행명] VARCHAR(20),
    [계좌번호] VARCHAR(20),
    [면허번호] VARCHAR(8),
    [마약류키] VARCHAR(128),
    [마약류식별] VARCHAR(10),
    [암호화여부] INT
);

CREATE TABLE [NimsMaster] (
    [전표구분] VARCHAR(1) NOT NULL,
    [전표코드] VARCHAR(13) NOT NULL,
    [전표일련] VARCHAR(2) NOT NULL,
    [전표상태] INT,
    [전표연동] INT,
    [생성파일명] VARCHAR(35),
    [상대사업자번호] VARCHAR(10),
    [HDR_DE] VARCHAR(8),
    [RPT_SE_CD] VARCHAR(3),
    [USR_RPT_ID_NO] VARCHAR(22),
    [REF_USR_RPT_ID_NO] VARCHAR(22),
    [RPT_TY_CD] VARCHAR(1),
    [RMK] VARCHAR(255),
    [RPTR_NM] VARCHAR(60),
    [RPTR_ENTRPS_NM] VARCHAR(120),
    [CHRG_NM] VARCHAR(120),
    [CHRG_TEL_NO] VARCHAR(60),
    [CHRG_MP_NO] VARCHAR(60),
    [RND_DTL_RPT_CNT] INT,
    [OPP_BSSH_NM] VARCHAR(255),
    [OPP_BSSH_CD] VARCHAR(40),
    [OPP_STORGE_NO] VARCHAR(16),
    [MDC_PAT_SE_CD] VARCHAR(10),
    [MDC_PAT_ID_NO_TY_CD] VARCHAR(10),
    [MDC_PAT_ID_NO] VARCHAR(128),
    [MDC_PAT_NM] VARCHAR(60),
    [MDC_HPTL_NO] VARCHAR(20),
    [MDC_INSTT_NM] VARCHAR(60),
    [MDC_LCNS_ASORT_CD] VARCHAR(10),
    [MDC_LCNS_NO] VARCHAR(20),
    [MDC_PRSC_DOC_NM] VARCHAR(40),
    [MDC_PRSC_ORD_NO] VARCHAR(20),
    [MDC_DISS_CODE] VARCHAR(60),
    [TRNSFR_SE_CD] VARCHAR(10),
    [DSUSE_SE_CD] VARCHAR(10),
    [DSUSE_PRV_CD] VARCHAR(10),
    [DSUSE_MTH_CD] VARCHAR(10),
    [DSUSE_LOC] VARCHAR(120),
    [DSUSE_DE] VARCHAR(8),
    [DSUSE_INSTT_CD] VARCHAR(7),
    [DSUSE_INSTT_NM] VARCHAR(100),
    [REGISTER_ID] VARCHAR(20),
    [FILE_CREAT_DT] VARCHAR(14),
    PRIMARY KEY ([전표구분], [전표코드], [전표일련])
);

CREATE TABLE [재고변경이력] (
    [상품코드] VARCHAR(10) NOT NULL,
    [날짜] VARCHAR(8) NOT NULL,
    [현재고] FLOAT
);

CREATE TABLE [사용약품] (
    [상품코드] VARCHAR(10) NOT NULL PRIMARY KEY,
    [표준코드] VARCHAR(13),
    [상품명] VARCHAR(100),
    [마약류] INT
);

CREATE TABLE [WebProduct] (
    [PdtCd] VARCHAR(16) NOT NULL PRIMARY KEY,
    [PdtNm] VARCHAR(100),
    [PharmCmpNm] VARCHAR(100),
    [StdCd] VARCHAR(13),
    [TotCn] INT,
    [ManCd] VARCHAR(20),
    [NrcSn] VARCHAR(20),
    [PrtSn] VARCHAR(20)
);
GO

CREATE PROCEDURE PR_WebProduct_S_PK
    @PdtCd VARCHAR(16)
AS
    SELECT [PdtCd], [PdtNm], [PharmCmpNm], [StdCd], [TotCn], [ManCd], [NrcSn], [PrtSn]
      FROM [WebProduct]
     WHERE [PdtCd] = @PdtCd
GO

CREATE PROCEDURE PR_WebProduct_S
    @SearchText VARCHAR(100)
AS
    SELECT [PdtCd], [PdtNm], [PharmCmpNm], [StdCd], [TotCn], [ManCd], [NrcSn], [PrtSn]
      FROM [WebProduct]
     WHERE [PdtNm] LIKE CONCAT('%', @SearchText, '%')
        OR [StdCd] LIKE CONCAT(@SearchText, '%')
  ORDER BY [PdtNm]
GO
