using System;
using System.Collections;
using System.Collections.Specialized;

using Microsoft.SqlServer.Dts.Pipeline.Wrapper;

namespace Elmelio.Dts.Design.Controls
{
	#region UIColumnName
	/// <summary>
	/// Name and ID pair for a pipeline column. ID holds the LineageID for virtual, input and output
	/// columns, but the metadata column ID for external metadata columns.
	/// </summary>
	public class UIColumnName : IKUIColumn
	{
		#region Private Members

		private string _name = null;
		private int _lineageId = 0;
		private bool _isDtsGenerated = false;
		/// <summary>
		/// Set only by UIColumnNameCollection.Add. It stays 0 for a column never added.
		/// </summary>
		private int _index;
		#endregion //Private Members

		#region Construction / Destruction

		/// <summary>
		/// Simple Constructor
		/// </summary>
		/// <param name="name">Column Name</param>
		/// <param name="lineageId">Column Id</param>
		public UIColumnName(string name, int lineageId)
		{
			// Columns built from a plain name and ID are not marked as DTS generated.
			_name = name;
			_lineageId = lineageId;
		}

		/// <summary>
		/// Maps a Dts generated IDTSVirtualInputColumn100 into a UIColumnName
		/// </summary>
		/// <param name="virtualInputColumn">
		/// Virtual Input Column - representing a column from an upstream component
		/// </param>
		[CLSCompliant(false)]
		public UIColumnName(IDTSVirtualInputColumn100 virtualInputColumn)
		{
			_isDtsGenerated = true;
			_name = virtualInputColumn.Name;
			_lineageId = virtualInputColumn.LineageID;
		}

		/// <summary>
		/// Maps a Dts generated IDTSExternalMetadataColumn100 into a UIColumnName
		/// </summary>
		/// <param name="externalMetadataColumn">
		/// External Metadata Column - representing a column from an component upstream
        /// or from an external column configuration
		/// </param>
		[CLSCompliant(false)]
		public UIColumnName(IDTSExternalMetadataColumn100 externalMetadataColumn)
		{
			_isDtsGenerated = true;
			_name = externalMetadataColumn.Name;
			// External metadata columns supply their own ID here, not a lineage ID.
			_lineageId = externalMetadataColumn.ID;
		}

		/// <summary>
		/// Maps a Dts generated IDTSInputColumn100 into a UIColumnName
		/// </summary>
		/// <param name="inputColumn">
		/// Input Column - representing a column from a custom component  input
		/// </param>
		[CLSCompliant(false)]
		public UIColumnName(IDTSInputColumn100 inputColumn)
		{
			_isDtsGenerated = true;
			_name = inputColumn.Name;
			_lineageId = inputColumn.LineageID;
		}

		/// <summary>
		/// Maps a Dts generated IDTSOutputColumn100 into a UIColumnName
		/// </summary>
		/// <param name="outputColumn">
		/// Output Column - representing a column from a custom component  output
		/// </param>
		[CLSCompliant(false)]
		public UIColumnName(IDTSOutputColumn100 outputColumn)
		{
			_isDtsGenerated = true;
			_name = outputColumn.Name;
			_lineageId = outputColumn.LineageID;
		}

		#endregion Construction / Destruction
	
		#region Properties
		/// <summary>
		/// Column Name
		/// </summary>
		public string Name { get{return _name;} set{_name = value;} }

		/// <summary>
		/// Column Id
		/// </summary>
		public int ID { get{return _lineageId;} set{_lineageId = value;} }
	
		/// <summary>
		/// Does Dts Generate this?
		/// </summary>
		public bool IsDtsGenerated{get{return _isDtsGenerated;}} 

		/// <summary>
		/// Zero based index
		/// </summary>
		public int Index{get{return _index;}set{_index = value;}}

		#endregion//Properties
	}
	#endregion//UIColumnName




	#region UIColumnCollection
	public class UIColumnNameCollection : CollectionBase
	{
		#region Private Members
		private bool _isDtsGenerated = false;
		#endregion

		#region Construction / Destruction
		/// <summary>
		/// Simple Constructor
		/// </summary>
		public UIColumnNameCollection()
		{
		}

		/// <summary>
		/// Maps a Collection of Dts generated IDTSExternalMetadataColumnCollection100 into a UIColumnNameCollection
		/// </summary>
		/// <param name="externalColumnCollection">
		/// External Metadata Column Collection - representing columns from an upstream component
        /// or from an external column configuration
		/// </param>
		[CLSCompliant(false)]
		public UIColumnNameCollection(IDTSExternalMetadataColumnCollection100 externalColumnCollection)
		{
			// The flag is set even when the source collection is empty.
			this._isDtsGenerated = true;
			foreach(IDTSExternalMetadataColumn100 col in externalColumnCollection)
			{
				UIColumnName item = new UIColumnName(col);
				Add(item);
			}
		}

		/// <summary>
		/// Maps a Collection of Dts generated IDTSVirtualInputColumn100 into a UIColumnNameCollection
		/// </summary>
		/// <param name="virtualInputColumnCollection">
		/// Virtual Input Column Collection - representing columns from an upstream component
		/// </param>
		[CLSCompliant(false)]
		public UIColumnNameCollection(IDTSVirtualInputColumnCollection100 virtualInputColumnCollection)
		{
			this._isDtsGenerated = true;
			foreach(IDTSVirtualInputColumn100 col in virtualInputColumnCollection)
			{
				UIColumnName item = new UIColumnName(col);
				Add(item);
			}
		}

		#endregion Construction / Destruction

		#region Public Properties

		#region Collection Indexer
		/// <summary>
		/// Provides access to the UIColumnName collection via array indexing
		/// </summary>
		public UIColumnName this[int index]
		{
			// Yields null instead of throwing when the stored element is not a UIColumnName.
			get {return List[index] as UIColumnName;}
			set {List[index] = value;}
		}
		#endregion Collection Indexer

		#region Properties
		/// <summary>
		/// Are the columns in this collection generated by Dts or are they from Custom Metadata
		/// </summary>
		public bool IsDtsGenerated{get{return this._isDtsGenerated;}} 

		#endregion Properties
		#endregion Public Properties
		
		#region Public Methods

		#region Public Column Collection Methods
		/// <summary>
		/// Adds a UIColumnName to the UIColumnNameCollection
		/// </summary>
		public void Add(UIColumnName column)
		{
			// Index records the position at add time. Later removals or inserts do not renumber
			// columns already stored.
			column.Index = List.Add(column);
		}

		
		/// <summary>
		/// Names come back in list order, and an empty collection gives an empty array.
		/// </summary>
		public string[] GetNames()
		{
			StringCollection names = new StringCollection();
			foreach(UIColumnName column in this.List)
			{
				names.Add(column.Name);
			}
			string[] colNames = new string[names.Count];
			names.CopyTo(colNames, 0);
			return colNames;	
		}





		#endregion Public Column Collection Methods


		#endregion Public Methods

	}
	#endregion//UIColumnNameCollection
}
