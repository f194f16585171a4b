namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// Layout and behaviour of a DtsTransformControlsContainer, chosen by SetupControl.
    /// </summary>
    public enum UIComponentType
    {
        /// <summary>The using component adds its own columns and handles every event.</summary>
        UserDefined,
        /// <summary>Ticking an upstream column makes it an input column and a grid row.</summary>
        InputColumnSelection,
        /// <summary>As InputColumnSelection, with the input columns' custom properties in the grid.</summary>
        InputColumnSelectionWithProperties,
        /// <summary>Each ticked input column gets an output column of its own in the grid.</summary>
        InputColumnSelectionWithOutputProperties,
        /// <summary>Ticking an external metadata column adds an output column mapped to it.</summary>
        SourceWithExternalMetadata
    }
}
