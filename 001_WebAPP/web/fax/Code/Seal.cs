/*
 * Describes a user's electronic seals and reads and writes them in the Fax_UserSealList table.
 * Rows are never removed: DeleteUserSeal sets IsDelete=1, and every read (list, single seal,
 * count, name check) keeps only rows with IsDelete=0. GetSealListBySeqNo builds on GetUserSealList
 * and maps each row to a Seal, which SealList carries. The update methods match both SealID and
 * SeqNo, so they change a seal only when it belongs to the given user.
 */
using System.Collections.Generic;
using System.Data;

namespace Fax.Model
{
    /// <summary>A user's electronic seal, as the seal list handler sends it.</summary>
    public class Seal
    {
        public int SealID { get; set; }
        public string SealName { get; set; }
        public string SrcFile { get; set; }
        public string JpgFile { get; set; }
        public string Remark { get; set; }
    }

    public class SealList
    {
        public List<Seal> Seals { get; set; }
    }
}

namespace Fax.SQLServerDAL
{
    using Fax.Model;

    /// <summary>Table Fax_UserSealList: a user's seals (IsDelete=1 once deleted).</summary>
    public class Fax_UserSealListDb
    {
        public bool AddUserSeal(string sealName, int seqNo, string srcFile, string jpgFile, string tif1, string tif2, string remark)
        {
            return DbHelperSQL.Execute("INSERT INTO Fax_UserSealList (SeqNo,SealName,SrcFile,JpgFile,TifFile1,TifFile2,Remark,CrDate,IsDelete) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,NOW(),0)",
                seqNo, sealName, srcFile, jpgFile, tif1, tif2, remark) == 1;
        }

        public int DeleteUserSeal(int sealID)
        {
            // Returns the number of rows changed, 0 when no seal has that ID.
            return DbHelperSQL.Execute("UPDATE Fax_UserSealList SET IsDelete=1 WHERE SealID=@p0", sealID);
        }

        public List<Seal> GetSealListBySeqNo(int seqNo)
        {
            List<Seal> list = new List<Seal>();
            // Reads the first table of the query; the result is an empty list, not null, when the
            // user has no seals left.
            foreach (DataRow r in GetUserSealList(seqNo).Tables[0].Rows) list.Add(DbHelperSQL.ToModel<Seal>(r));
            return list;
        }

        public DataTable GetUserSealBySealID(int sealID, int seqNo)
        {
            return DbHelperSQL.Table("SELECT * FROM Fax_UserSealList WHERE SealID=@p0 AND SeqNo=@p1 AND IsDelete=0", sealID, seqNo);
        }

        public int GetUserSealCount(int seqNo)
        {
            return DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_UserSealList WHERE SeqNo=@p0 AND IsDelete=0", seqNo);
        }

        public DataSet GetUserSealList(int seqNo)
        {
            return DbHelperSQL.Query("SELECT * FROM Fax_UserSealList WHERE SeqNo=@p0 AND IsDelete=0 ORDER BY SealID", seqNo);
        }

        public bool IsExistsTheSealName(string sealName, int seqNo)
        {
            // Only seals that are not deleted count, so the name of a deleted seal can be used
            // again.
            return DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_UserSealList WHERE SeqNo=@p0 AND SealName=@p1 AND IsDelete=0", seqNo, sealName) > 0;
        }

        public bool UpdateUserSealInfo(int sealID, string sealName, string remark, int seqNo)
        {
            // True only when exactly one row of this user's seal was changed, and false when the
            // seal belongs to another SeqNo.
            return DbHelperSQL.Execute("UPDATE Fax_UserSealList SET SealName=@p1, Remark=@p2 WHERE SealID=@p0 AND SeqNo=@p3", sealID, sealName, remark, seqNo) == 1;
        }

        public int UpdateUserSealName(int sealID, string sealName, int seqNo)
        {
            return DbHelperSQL.Execute("UPDATE Fax_UserSealList SET SealName=@p1 WHERE SealID=@p0 AND SeqNo=@p2", sealID, sealName, seqNo);
        }

        public int UpdateUserSealRemark(int sealID, string remark, int seqNo)
        {
            return DbHelperSQL.Execute("UPDATE Fax_UserSealList SET Remark=@p1 WHERE SealID=@p0 AND SeqNo=@p2", sealID, remark, seqNo);
        }
    }
}
