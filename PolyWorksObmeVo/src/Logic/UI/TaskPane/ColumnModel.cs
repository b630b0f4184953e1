/*
 * Describes one table column by an Id used to read values and a display Name; when no name is set,
 * Name and ToString fall back to the Id.
 */
using LanroVel.Inspector;
using System;

using System.Windows.Forms;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    public class ColumnModel
    {
        public string Id { get; set; }
        private string _name;
        public string Name
        {
            get
            {
                if (!String.IsNullOrEmpty(_name))
                {
                    return _name;
                }
                else
                {
                    return Id;
                }
            }
            set
            {
                _name = value;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
