/*
 * Holds a paragraph's runs as an untyped ArrayList that is null until assigned; nothing here
 * checks what the items are.
 */
using System.Collections;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Logical.ContentStreamWrapper
{
    public class CParaWrapper : AResourceWrapper
    {
        private ArrayList run;

        public ArrayList Run
        {
            get { return run; }
            set { run = value; }
        }
    }
}
