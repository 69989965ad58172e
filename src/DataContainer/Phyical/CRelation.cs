/*
 * Holds one relationship as four strings set by the constructor. Id, Type and TargetMode are
 * read-only afterwards; only Target can be replaced, so a relationship can be pointed elsewhere
 * while keeping its id.
 */
namespace Office12.Excel.DataContainer.Phyical
{
    /// <summary>
    /// One relationship of a part's .rels file.
    /// </summary>
    public class CRelation
    {
        private string id;
        private string type;
        private string target;
        private string targetMode;

        public CRelation(string id, string type, string target, string targetMode)
        {
            this.id = id;
            this.type = type;
            this.target = target;
            this.targetMode = targetMode;
        }

        public string Id
        {
            get { return id; }
        }

        public string Type
        {
            get { return type; }
        }

        /// <summary>
        /// The only settable member; the constructor's other three values stay fixed.
        /// </summary>
        public string Target
        {
            get { return target; }
            set { target = value; }
        }

        public string TargetMode
        {
            get { return targetMode; }
        }
    }
}
