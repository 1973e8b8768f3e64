// h027's private copy of what h024 writes (RSUserInfo.Save); deleted before the commit.
namespace VELVATEC.Roadsoft.Core {
    public partial class RSUserInfo {
        public void Save(System.Data.Common.DbTransaction transaction) {
            throw new System.NotSupportedException("h024");
        }
    }
}
