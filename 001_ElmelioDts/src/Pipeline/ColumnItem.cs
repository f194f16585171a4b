/*
 * Holds a pipeline column's name, lineage ID and source component name, taken either from explicit
 * values or from an SSIS virtual input column. Callers set DuplicateName when names clash, and
 * ToString then prefixes the component name.
 */
using System;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;

namespace Elmelio.Dts.Pipeline
{
    [CLSCompliant(false)]
    public class ColumnItem
    {
        string _name;
        int _lineageID = 0;
        string _componentName;
        bool _duplicateName = false;

        public ColumnItem(string name, int lineageID, string componentName)
        {
            _name = name;
            _lineageID = lineageID;
            _componentName = componentName;
        }

        /// <summary>
        /// Copies the three values once, so later changes to the virtual column do not show up
        /// here.
        /// </summary>
        public ColumnItem(IDTSVirtualInputColumn100 column)
        {
            _name = column.Name;
            _lineageID = column.LineageID;
            _componentName = column.SourceComponent;
        }

        public string Name 
        { 
            get { return _name; } 
        }

        public int LineageID 
        {
            get { return _lineageID; }
        }

        public string ComponentName 
        { 
            get { return _componentName; } 
        }

        public bool DuplicateName
        {
            get { return _duplicateName; }
            set { _duplicateName = value; }
        }

        /// <summary>
        /// For example, component Src and column Id give "Src:Id" when flagged, and "Id" otherwise.
        /// </summary>
        public override string ToString()
        {
            if (_duplicateName)
                return String.Format("{0}:{1}", _componentName, _name);
            else
                return _name;
        }
    }
}
