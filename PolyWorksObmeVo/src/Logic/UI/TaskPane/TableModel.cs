/*
 * Builds a DataTable of string columns from objects. Required column Ids, each a dotted property
 * path, are walked by reflection over an object's type to fill ObjectColumns, and each object then
 * becomes a row whose cells are read by those Ids. RequiredColumns is never initialized here and
 * must be set before AddColumsFromObject. GetObjectColumnId maps display names back to Ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PWInspector.Common.Util;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    class TableModel
    {
        public List<ColumnModel> RequiredColumns { get; set; }        

        public List<ColumnModel> ObjectColumns { get; set; }

        public DataTable Table { get; set; }

        /// <summary>
        /// Static, so Clear calls on every instance serialize on one lock; no other member takes
        /// it.
        /// </summary>
        private static object objLock = new object();
        public TableModel()
        {            
            ObjectColumns = new List<ColumnModel>();
            Table = new DataTable();
        }

        public void Clear()
        {
            lock (objLock)
            {
                ObjectColumns.Clear();
                Table.Columns.Clear();
                Table.Rows.Clear();
                // The old table is emptied and replaced, so code holding the previous Table
                // reference keeps an empty instance.
                Table = null;
                Table = new DataTable();
               
            }

        }

        /// <summary>
        /// Names not in ObjectColumns, such as Index or columns from AddColumn, come back
        /// unchanged.
        /// </summary>
        public string GetObjectColumnId(string name)
        {
            var val = name;
            var found = ObjectColumns.FirstOrDefault(e => e.Name == name);

            if (found != null)
            {
                return found.Id;
            }
            else
            {
                return val;
            }
        }

        public string GetObjectColumnId(int index)
        {
            var col = Table.Columns[index];
            return GetObjectColumnId(col.ColumnName);            
        }

        public void AddColumsFromObject<T>(T o)
        {
            // The top level has a null parent, so Ids and names get no prefix; T is the
            // compile-time type, so its declared properties drive the walk.
            GetColumns(null, o, RequiredColumns, ObjectColumns, 0);
            foreach (var col in ObjectColumns)
            {
                this.Table.Columns.Add(col.Name, typeof(string));
            }
        }

        public void AddObjectColumn(ColumnModel col)
        {
            ObjectColumns.Add(col);
            Table.Columns.Add(col.Name, typeof(string));
        }

        public void AddColumn(string name, Type p)
        {
            this.Table.Columns.Add(name, p);
        }

        public void ClearRows()
        {
            this.Table.Rows.Clear();
        }

        public void AddAutoincrementColumn()
        {
            DataColumn autoIdColumn = new DataColumn();
            autoIdColumn.DataType = typeof(Int32);
            autoIdColumn.AutoIncrement = true;
            autoIdColumn.AutoIncrementSeed = 1;
            autoIdColumn.AutoIncrementStep = 1;
            autoIdColumn.ColumnName = "Index";
            Table.Columns.Add(autoIdColumn);
        }

        /// <summary>
        /// Each cell is read by its column's Id and stored under its Name; null becomes an empty
        /// string.
        /// </summary>
        public DataRow AddRowFromObject(object o)
        {            
            var row = Table.NewRow();           
            foreach (var col in ObjectColumns)
            {
                var val = GetValue(col.Id, o);
                row[col.Name] = val == null ? "" : val;
            }
            Table.Rows.Add(row);
            return row;
        }

        private object GetValue(string columnId,  object obj)
        {
            return UDFProperty.GetValue(columnId, obj);
        }

        /// <summary>
        /// Recurses through property types at most three levels deep (depth 0 to 2). Each required
        /// entry's first Id segment picks a property: leaf types add a column named after the
        /// entry, nested types recurse with the dotted remainders. Example: Id "Nominal.Value"
        /// named "Nom", with Value a string, recurses into Nominal with child Id "Value" and yields
        /// column Id "Nominal.Value" named "Nom".
        /// </summary>
        private void GetColumns<T>(ColumnModel parent,  T a, List<ColumnModel> required, List<ColumnModel> columnsName, int depth)
        {
            if (depth == 3)
            {
                return;
            }
            var t = typeof(T);
            // Nullable<X> is unwrapped so the properties of X are listed.
            var u = Nullable.GetUnderlyingType(t);
            if(u != null)
                t = u;

            var properties = t.GetProperties().ToList();
            var prefix = parent == null ? "" : parent.Name + " ";
            var idPrefix = parent == null ? "" : parent.Id + ".";
            List<string> visited = new List<string>();
            foreach (var r in required)
            {
                
                var propName = r.Id.Split('.')[0];
                var p = properties.FirstOrDefault(e => e.Name == propName);
                var co = new List<ColumnModel>();
                if(p != null)
                {
                    var childs = required.Where(e => e.Id.Split('.')[0] == propName).ToList();
                    // Children are gathered only for the first entry naming a property; later ones
                    // recurse with an empty list and add nothing, though a leaf property is added
                    // once per entry.
                    if (!visited.Exists(e=> e == propName))
                    {
                        foreach(var c in childs)
                        {
                            var i = c.Id.IndexOf(".");
                            // An entry with no dot names the property itself and adds no child.
                            if (i > -1)
                            {
                                //child
                                co.Add(new ColumnModel() { Id = c.Id.Substring(i+1), Name = String.IsNullOrEmpty(c.Name) ? r.Name : c.Name });
                            }
                        }
                        visited.Add(propName);
                    }

                    var pt = p.PropertyType;
                    var u2 = Nullable.GetUnderlyingType(pt);

                    if (u2 != null)
                        pt = u2;

                    if (p.Name == "CustomProperties")
                    {
                        var cp = a.GetProp("CustomProperties");
                        if (cp is List<CustomProperty>)
                        {
                            var v = (List<CustomProperty>)cp;
                            foreach (var prop in v)
                            {
                                // Names get the parent's Name as a prefix: parent "Nom" and entry
                                // "Grade" give "Nom Grade".
                                columnsName.Add(new ColumnModel() { Name = prefix + prop.Name, Id = idPrefix + "CustomProperties." + prop.Name });
                            }
                        }
                    }
                    else if(pt.IsPrimitive || pt.IsEnum || pt == typeof(decimal) || pt == typeof(string) || pt == typeof(DateTime))
                    {
                        columnsName.Add(new ColumnModel() { Name = r.Name, Id = idPrefix + p.Name});
                    }
                    else
                    {
                        object x = a == null ? null : p.GetValue(a);
                        var aux = new ColumnModel() { Name = r.Name, Id = idPrefix + p.Name };
                        // Invoking through reflection makes typeof(T) in the call equal the
                        // property type; aux supplies the Id and Name prefixes.
                        GetType().GetMethod("GetColumns", 
                            BindingFlags.Instance | BindingFlags.NonPublic)
                            .MakeGenericMethod(pt).Invoke(this, new object[] { aux, x, co, columnsName, depth + 1 }); 
                        
                    }

                }
            }

            return;
        }
    }

}
