/*
 * Sends a file to a remote HTTP API through TalnoLioFunction.runPost and maps a reply row of code
 * and result into an UploadXmlEntity. Upload picks no host and reads no file itself. It hands
 * TestMode, k and FileName to runPost and returns that call's string unchanged.
 */
using System;
using System.Data;
using YS.Core;
using TalnoLio.Entity.GalvoNo;
using TalnoLio.Core;

namespace TalnoLio.Data.GalvoNo
{
    public class UploadXmlProvider : EntityManager<UploadXmlEntity>
    {
        #region 생성자
        public UploadXmlProvider()
        {

        }
        #endregion

        #region 공개 메소드
        public string Upload
            (
                int     TestMode,                
                string  k,
                string  FileName
            )
        {
            try
            {
                return TalnoLioFunction.runPost(TestMode, k, FileName);
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Exceptions other than ExceptionManager are wrapped with the method name, so
                // callers see a single exception type.
                throw new ExceptionManager(this, "Upload(TestMode, k, FileName)", ex);
            }
        }
        #endregion

        #region 메소드 재정의
        public override UploadXmlEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                if (pDataRow == null)
                { return null; }
                else
                {
                    // Both fields become an empty string on DBNull. A non-string value becomes
                    // null through the as cast.
                    return new UploadXmlEntity
                    {
                        code                    = pDataRow["code"]                  is DBNull ? string.Empty : pDataRow["code"] as String,
                        result                  = pDataRow["result"]                is DBNull ? string.Empty : pDataRow["result"] as String
                    };
                }
            }
            catch (ExceptionManager ex)
            {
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
