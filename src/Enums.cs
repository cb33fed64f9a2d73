/*
 * Integer codes used by the library for column edit types, behavior options, column options,
 * control styles and drag-and-drop effects.
 */
using System.Runtime.InteropServices;

namespace CustomTreeListLib {
    /// <summary>
    /// Column edit type.
    /// Default type of the column's edit is text.
    /// </summary>
    [ComVisible(false)]
    public enum ColumnEditType {
        eTextEdit,
        eButtonEdit,
        eSpinEdit,
        eTimeEdit,
        eComboBoxEdit,
        eImageComboBoxEdit,
        eMRUEdit,
        eCheckEdit,
        ePictureEdit,
        eMemoEdit,
    }

    /// <summary>
    /// Members take consecutive values from 0, so they are separate codes and cannot be combined as
    /// bits.
    /// </summary>
    [ComVisible(false)]
    public enum CustomBehaviorOptionsFlags {
        None, 
        AutoChangeParent, 
        AutoMoveRowFocus, 
        AutoNodeHeight, 
        AutoSelectAllInEditor, 
        CanCloneNodesOnDrop, 
        CloseEditorOnLostFocus, 
        DragNodes, 
        Editable, 
        EnterMovesNextColumn, 
        ExpandNodeOnDrag, 
        KeepSelectedOnClick, 
        MouseUpEditorActivation, 
        MoveOnEdit, 
        MultiSelect, 
        PopulateServiceColumns, 
        ResizeNodes, 
        ShowToolTips, 
        SmartMouseHover, 
        UseTabKey
    }

    /// <summary>
    /// Read by CustomTreeListColumn.SetOptions and IsOption, where None selects no option.
    /// </summary>
    [ComVisible(false)]
    public enum CustomColumnOptions {
        None,
        CanFocused,
        CanMoved,
        CanMovedToCustomizationForm,
        CanResized,
        CanSorted,
        FixedWidth,
        ReadOnly,
        ShowInCustomizationForm,
    }

    [ComVisible(false)]
    public enum CustomControlStyle {
        Default,
        Flat,
        Style3D,
        Office2003,
    }

    /// <summary>
    /// Values are set explicitly as sequential codes, not bit flags. EnumTypeConverter converts
    /// them to and from WinForms DragDropEffects.
    /// </summary>
    [ComVisible(false)]
    public enum CustomDragDropEffects {
        None   = 0,
        All    = 1,
        Copy   = 2,
        Link   = 3,
        Move   = 4,
        Scroll = 5
    }
}
