/*
 * Lets a property grid edit a file watcher task's settings through a staging copy. The constructor
 * reads each setting from the TaskHost into a private field. Grid edits change only these fields.
 * UpdateTaskHost writes every field back to the TaskHost, so edits take effect only when it is
 * called. Changing PathInputType clears Path and recomputes the Path label.
 * PathDynamicPropertyAttributesProvider, which the attribute on Path names, hands that label to
 * the grid.
 */
using System;
using System.ComponentModel;
using Elmelio.Dts.Design.PropertyHelp;
using Elmelio.Dts.Design.PropertyGridUtils;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Design;

namespace Elmelio.Dts.Tasks.FileWatcherTask
{
    /// <summary>
    /// Filter is the property the grid selects first when this object is shown.
    /// </summary>
    [ DefaultProperty( "Filter" ) ]
    class PGridGeneralObject : DtsUIPropertyGridObjectBase
    {
        private string          _name;
        private string          _description;
        private InputType       _pathInputType;
        private string          _path;
        private string          _filter;
        private string          _outputVariableName;
        private int             _timeout;
        private bool            _includeSubdirectories;
        private bool            _findExistingFiles;
        private bool            _timeoutAsWarning;

        /// <summary>
        /// Starts as the label for the Connection case. The constructor recomputes it through the
        /// PathInputType setter, so the label matches whatever type was loaded.
        /// </summary>
        private string          _pathDisplayName = "Path Connection";

        public PGridGeneralObject( TaskHost taskHost, IDtsConnectionService dtsConnectionService, IDtsVariableService dtsVariableService, ExpressionsPropertyBag expressions )
            : base( taskHost, dtsConnectionService, dtsVariableService, expressions )
        {
            //
            // Initialize values from task host
            //
            _name                   = TaskHost.Name;
            _description            = TaskHost.Description;
            // Task properties are looked up by string name, so these names must match the task's
            // own property names exactly. The cast requires the stored value to be an InputType.
            _pathInputType          = (InputType)TaskHost.Properties[ "PathInputType" ].GetValue( TaskHost );
            _path                   = (string)TaskHost.Properties[ "Path" ].GetValue( TaskHost );
            _filter                 = (string)TaskHost.Properties[ "Filter" ].GetValue( TaskHost );
            _outputVariableName     = (string)TaskHost.Properties[ "OutputVariableName" ].GetValue( TaskHost );
            // Convert is used rather than a direct cast, so any value convertible to int or bool
            // is accepted here.
            _timeout                = Convert.ToInt32( TaskHost.Properties[ "Timeout" ].GetValue( TaskHost ) );
            _includeSubdirectories  = Convert.ToBoolean( TaskHost.Properties[ "IncludeSubdirectories" ].GetValue( TaskHost ) );
            _findExistingFiles      = Convert.ToBoolean( TaskHost.Properties[ "FindExistingFiles" ].GetValue( TaskHost ) );
            _timeoutAsWarning       = Convert.ToBoolean( TaskHost.Properties[ "TimeoutAsWarning" ].GetValue( TaskHost ) );

            // Ensure all property dependencies are correctly pinged
            PathInputType = _pathInputType;
        }

        /// <summary>
        /// Writes the staged fields back in the same order they were read. PathInputType is set
        /// before Path, so the type is already in place when the path value is stored.
        /// </summary>
        public override void UpdateTaskHost()
        {
            TaskHost.Name       = _name;
            TaskHost.Description= _description;

            SetTaskProperty( "PathInputType", _pathInputType );
            SetTaskProperty( "Path", _path );
            SetTaskProperty( "Filter", _filter );
            SetTaskProperty( "OutputVariableName", _outputVariableName );
            SetTaskProperty( "Timeout", _timeout );
            SetTaskProperty( "IncludeSubdirectories", _includeSubdirectories );
            SetTaskProperty( "FindExistingFiles", _findExistingFiles );
            SetTaskProperty( "TimeoutAsWarning", _timeoutAsWarning );
        }

        #region --- Helper methods ----------------------------------------------

        /// <summary>
        /// Builds the grid label for a property whose meaning depends on its input type. For
        /// example, ("Path", Variable) gives "Path Variable", and ("Path", Connection) gives "Path
        /// Connection". Direct and any undefined enum value return the base name unchanged.
        /// </summary>
        private string GetDisplayNameInputType( string baseName, InputType inputType )
        {
            switch ( inputType )
            {
                case InputType.Connection:
                    return baseName + " Connection";
                case InputType.Variable:
                    return baseName + " Variable";
                case InputType.Direct:
                    return baseName;
                default:
                    return baseName;
            }
        }

        /// <summary>
        /// Overwrites the passed attributes' DisplayName with the label that the PathInputType
        /// setter last computed.
        /// </summary>
        public void PathDynamicPropertyAttributesProvider( PropertyAttributes attributes )
        {
            attributes.DisplayName = _pathDisplayName;
        }

        #endregion

        #region --- Generic properties ------------------------------------------

        [ Description( "Specifies the name of the task." )
        , Category( "1 General" )
        , PropertyOrder( 1 )
        ]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ Description( "Specifies the description of the task." )
        , Category( "1 General" )
        , PropertyOrder( 2 )
        ]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        #endregion

        #region --- Specific properties -----------------------------------------

        [ Description( "Wildcard filter for files to watch for." )
        , Category( "2 Options" )
        , PropertyOrder( 2 )
        ]
        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        [ Description( "Indicates whether to check for any existing files that match the filter, before starting to watch for new or changed files." )
        , DisplayName( "Find Existing Files" )
        , Category( "2 Options" )
        , PropertyOrder( 2 )
        ]
        public bool FindExistingFiles
        {
            get { return _findExistingFiles; }
            set { _findExistingFiles = value; }
        }

        /// <summary>
        /// The InputType attribute limits the choice to variables of type String, and
        /// DtsInputTypeEditor supplies the picker.
        /// </summary>
        [ Description( "Select the variable into which the found filename is written." )
        , DisplayName( "Output Variable Name" )
        , Category( "2 Options" )
        , PropertyOrder( 3 )
        , InputType( InputTypeOption.Variable, VariableTypeFilter = new TypeCode[] { TypeCode.String } )
        , System.ComponentModel.Editor( typeof( DtsInputTypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )
        ]
        public string OutputVariableName
        {
            get { return _outputVariableName; }
            set { _outputVariableName = value; }
        }

        [ Description( "Select the path type. Choose between a file connection, a variable, or type directly into the source location." )
        , DisplayName( "Path Input Type" )
        , Category( "3 Path" )
        , PropertyOrder( 1 )
        , TypeConverter( typeof( EnumDisplayNameConverter ) )
        ]
        public InputType PathInputType
        {
            get
            {
                return _pathInputType;
            }
            // Clears the path only on an actual change. The old value was a connection, a variable
            // or a literal path, and it means nothing under the new type. For example, switching
            // Connection to Variable sets _path to null and the label to "Path Variable".
            // Assigning the current value keeps _path but still refreshes the label, which the
            // constructor relies on.
            set
            {
                //
                // Clear the location when the type has changed
                //
                if ( _pathInputType != value )
                {
                    _pathInputType = value;

                    _path = null;
                }

                // Update dependent property UI
                _pathDisplayName = GetDisplayNameInputType( "Path", value );
            }
        }

        /// <summary>
        /// The first argument names PathInputType as a string. Renaming that property means
        /// updating this attribute too, or the editor will not know which input mode to offer. Only
        /// String variables are offered.
        /// </summary>
        [ Description( "The path to watch for new files." )
        , Category( "3 Path" )
        , PropertyOrder( 2 )
        , InputType( "PathInputType", "FILE", "Folder", DirectInputType.UiPathEditor, VariableTypeFilter = new TypeCode[] { TypeCode.String } )
        , System.ComponentModel.Editor( typeof( DtsInputTypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )
        , PropertyAttributesProvider( "PathDynamicPropertyAttributesProvider" )
        ]
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        /// <summary>
        /// The value is stored as entered, with no range check here, and it is passed unchanged to
        /// the task's Timeout property on update.
        /// </summary>
        [ Description( "Task execution timeout value (minutes). The task will terminate if no matching files have been found within time specified. For unlimited timeout set a value of 0." )
        , Category( "2 Options" )
        , PropertyOrder( 3 )
        ]
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        /// Shares PropertyOrder 2 with Filter and FindExistingFiles in the same category.
        /// </summary>
        [ Description( "Indicates whether to raise a warning event on timeout, as opposed to an error. This is reflected in the task result of success, as opposed to failure." )
        , DisplayName( "Timeout Warning" )
        , Category( "2 Options" )
        , PropertyOrder( 2 )
        ]
        public bool TimeoutAsWarning
        {
            get { return _timeoutAsWarning; }
            set { _timeoutAsWarning = value; }
        }

        /// <summary>
        /// Grouped under "3 Path" with the path settings, not under Options.
        /// </summary>
        [ Description( "Indicates whether subdirectories within the specified path should be monitored." )
        , DisplayName( "Include Subdirectories" )
        , Category( "3 Path" )
        , PropertyOrder( 3 )
        ]
        public bool IncludeSubdirectories
        {
            get { return _includeSubdirectories; }
            set { _includeSubdirectories = value; }
        }
        #endregion
    }

    /// <summary>
    /// The constructor casts the stored PathInputType value to this type, and the grid shows Direct
    /// as "Direct input" through EnumDisplayNameConverter.
    /// </summary>
    public enum InputType
    {
        Connection,
        Variable,
        [ EnumDisplayName( "Direct input" )]Direct
    }
    /// <summary>
    /// Has the same members and display name as InputType but is a separate type, so its values do
    /// not convert implicitly to InputType. The class above refers only to InputType.
    /// </summary>
    public enum InputType1
    {
        Connection,
        Variable,
        [ EnumDisplayName( "Direct input" )] Direct
    }
}
