/*
 * Keeps the elements of a NoteDetailView in step with the view's ViewModel. Connect stores each
 * element it is handed under its connection id, and Update walks from the data root to the
 * ViewModel and writes values into those stored elements. Reads go through a chain of TryGet_
 * helpers, from dataRoot to ViewModel to one property, and a null root or ViewModel makes the
 * matching Invoke_ method return without touching its element. Each Invoke_ method passes one
 * ViewModel value through a static helper on NoteDetailView, such as Upper, ColumnsSpanned or
 * DueWidth, and sets the result on one element, but only when the phase includes the flags it
 * tests. Update_ runs its steps in a fixed order and ends with CompleteUpdate, which drains
 * PendingFunctionBindings. The initialized flag ties Initialize, Update and StopTracking together,
 * and bindingsTracking holds the listeners on the two-way elements until StopTracking or
 * SetDataRoot releases them.
 */
#pragma warning disable
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.Linq;
using global::Microsoft.UI.Xaml;
using global::Microsoft.UI.Xaml.Automation.Peers;
using global::Microsoft.UI.Xaml.Controls;
using global::Microsoft.UI.Xaml.Controls.Primitives;
using global::Microsoft.UI.Xaml.Data;
using global::Microsoft.UI.Xaml.Input;
using global::Microsoft.UI.Xaml.Media;
using global::Microsoft.UI.Xaml.Media.Animation;
using global::Microsoft.UI.Xaml.Shapes;
using global::Windows.UI.Text;
using global::Microsoft.UI;
using global::Microsoft.UI.Xaml.Media.Imaging;
using global::System.Runtime.CompilerServices;
using global::Microsoft.UI.Xaml.Markup;
using global::WinRT;

#nullable disable
namespace Cortex.App.Pages.Notes
{
    /// <summary>
    /// NoteDetailView. 
    /// </summary>
    public sealed partial class NoteDetailView : global::Microsoft.UI.Xaml.Controls.UserControl, 
        global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        /// <summary>
        /// NoteDetailView_obj1_Bindings. 
        /// </summary>
        private partial class NoteDetailView_obj1_Bindings : 
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            INoteDetailView_Bindings
        {
            /// <summary>
            /// Connect(Int32, Object).
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                // Each handled connection id fills exactly one element field. The ids have gaps,
                // for example 28 to 32 and 38 to 41 have no case. An id without a case falls to
                // default and is ignored, so it leaves no field set and raises no error here.
                switch(connectionId)
                {
                    // Ids 16 through 27 are only stored: none of these elements gets a listener,
                    // and the Invoke_ methods in this class write to none of them.
                    case 16:
                    {
                        this.obj16 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 17:
                    {
                        this.obj17 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                    }
                    break;
                    case 18:
                    {
                        this.obj18 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 19:
                    {
                        this.obj19 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Shapes.Ellipse>(target);
                    }
                    break;
                    case 20:
                    {
                        this.obj20 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    }
                    break;
                    case 21:
                    {
                        this.obj21 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    }
                    break;
                    case 22:
                    {
                        this.obj22 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    }
                    break;
                    case 23:
                    {
                        this.obj23 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    }
                    break;
                    case 24:
                    {
                        this.obj24 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                    }
                    break;
                    case 25:
                    {
                        this.obj25 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                    }
                    break;
                    case 26:
                    {
                        this.obj26 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 27:
                    {
                        this.obj27 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                    }
                    break;
                    case 33:
                    {
                        this.obj33 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 34:
                    {
                        this.obj34 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBox>(target);
                        // Besides being stored, this TextBox gets a two-way listener from
                        // bindingsTracking. Connect is the only place in this class that registers
                        // it. After ReleaseAllListeners runs in StopTracking or SetDataRoot, the
                        // element is observed again only if Connect runs again for id 34.
                        this.bindingsTracking.RegisterTwoWayListener_34(this.obj34);
                    }
                    break;
                    case 35:
                    {
                        // This TextBlock receives Upper applied to the ViewModel's SpeakersLabel,
                        // written by
                        // Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_162519263.
                        this.obj35 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 36:
                    {
                        this.obj36 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                    }
                    break;
                    case 37:
                    {
                        this.obj37 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 42:
                    {
                        this.obj42 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                    }
                    break;
                    case 43:
                    {
                        this.obj43 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 44:
                    {
                        this.obj44 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    }
                    break;
                    case 45:
                    {
                        this.obj45 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    }
                    break;
                    case 46:
                    {
                        this.obj46 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    }
                    break;
                    case 47:
                    {
                        this.obj47 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    }
                    break;
                    case 48:
                    {
                        this.obj48 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    }
                    break;
                    case 49:
                    {
                        this.obj49 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                    }
                    break;
                    case 50:
                    {
                        // This StackPanel's Grid.ColumnSpan comes from ColumnsSpanned applied to
                        // HasOpenQuestions.
                        this.obj50 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    }
                    break;
                    case 51:
                    {
                        // This StackPanel gets two values, both from HasDecisions: Grid.Column
                        // through SecondColumn and Grid.ColumnSpan through ColumnsSpanned.
                        this.obj51 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    }
                    break;
                    case 52:
                    {
                        // Receives Upper of OpenQuestionsHeader.
                        this.obj52 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 53:
                    {
                        this.obj53 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                    }
                    break;
                    case 59:
                    {
                        // Receives Upper of DecisionsHeader.
                        this.obj59 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 60:
                    {
                        this.obj60 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                    }
                    break;
                    case 66:
                    {
                        this.obj66 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                    }
                    break;
                    case 79:
                    {
                        // The Width of this ColumnDefinition comes from DueWidth applied to
                        // ShowsDue, so the ViewModel flag sets the width of this grid column.
                        this.obj79 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ColumnDefinition>(target);
                    }
                    break;
                    case 80:
                    {
                        // The Width of this ColumnDefinition comes from SaidAtWidth applied to
                        // ShowsSaidAt, in the same way as the column for id 79.
                        this.obj80 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ColumnDefinition>(target);
                    }
                    break;
                    case 81:
                    {
                        // Ids 81 through 85 receive Upper of ItemLabel, OwnerLabel, DueLabel,
                        // SaidAtLabel and ActionItemsLabel, in that order.
                        this.obj81 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 82:
                    {
                        this.obj82 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 83:
                    {
                        this.obj83 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 84:
                    {
                        this.obj84 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 85:
                    {
                        this.obj85 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 86:
                    {
                        this.obj86 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 87:
                    {
                        // Receives Upper of StepsHeader. The TextBlock stored for id 86 just above
                        // is not written by any Invoke_ method here.
                        this.obj87 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 88:
                    {
                        this.obj88 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                    }
                    break;
                    case 93:
                    {
                        // Receives Upper of KeyPointsHeader.
                        this.obj93 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 94:
                    {
                        this.obj94 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                    }
                    break;
                    case 98:
                    {
                        // Receives Upper of CastHeader.
                        this.obj98 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 99:
                    {
                        this.obj99 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                    }
                    break;
                    case 104:
                    {
                        this.obj104 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 105:
                    {
                        this.obj105 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 106:
                    {
                        this.obj106 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 107:
                    {
                        this.obj107 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 108:
                    {
                        this.obj108 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.RadioButton>(target);
                        // The RadioButtons for ids 108 and 109 each get their own two-way
                        // listener, registered the same way as the TextBox for id 34.
                        this.bindingsTracking.RegisterTwoWayListener_108(this.obj108);
                    }
                    break;
                    case 109:
                    {
                        this.obj109 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.RadioButton>(target);
                        // Registered separately from id 108, so each button is tracked on its own,
                        // and both are dropped together by ReleaseAllListeners.
                        this.bindingsTracking.RegisterTwoWayListener_109(this.obj109);
                    }
                    break;
                    case 110:
                    {
                        this.obj110 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 111:
                    {
                        this.obj111 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 112:
                    {
                        this.obj112 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 113:
                    {
                        this.obj113 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 114:
                    {
                        this.obj114 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 115:
                    {
                        this.obj115 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 116:
                    {
                        this.obj116 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 117:
                    {
                        this.obj117 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 118:
                    {
                        this.obj118 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 119:
                    {
                        this.obj119 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBox>(target);
                        // The second TextBox with a two-way listener. Ids 34, 108, 109 and 119 are
                        // the only cases that register one.
                        this.bindingsTracking.RegisterTwoWayListener_119(this.obj119);
                    }
                    break;
                    case 120:
                    {
                        this.obj120 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 121:
                    {
                        this.obj121 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 122:
                    {
                        this.obj122 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 123:
                    {
                        this.obj123 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 124:
                    {
                        this.obj124 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 125:
                    {
                        this.obj125 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 126:
                    {
                        // Ids 126 and 127 are MenuFlyoutItems and are stored the same way as the
                        // controls above.
                        this.obj126 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.MenuFlyoutItem>(target);
                    }
                    break;
                    case 127:
                    {
                        this.obj127 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.MenuFlyoutItem>(target);
                    }
                    break;
                    case 128:
                    {
                        this.obj128 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 129:
                    {
                        this.obj129 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 130:
                    {
                        this.obj130 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    // Unknown ids end here with no effect, which keeps Connect tolerant of ids
                    // that belong to other connectors.
                    default:
                    break;
                }
            }
            
            /// <summary>
            /// GetBindingConnector(int connectionId, object target).
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                // The result is null for every connection id, and target is ignored, so no element
                // receives a nested connector from this class.
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
                return returnValue;
            }
            
            /// <summary>
            /// Initialize NoteDetailView_obj1_Bindings.
            /// </summary>
            public void Initialize()
            {
                // While initialized stays true, repeated Activated or Loading events after the
                // first Update do nothing. Only after StopTracking clears the flag does the next
                // call push values again.
                if (!this.initialized)
                {
                    this.Update();
                }
            }
            
            /// <summary>
            /// Update.
            /// </summary>
            public void Update()
            {
                // All phase tests in this class include NOT_PHASED in their masks. Passing
                // NOT_PHASED therefore lets every step write its element, provided that flag is
                // nonzero.
                this.Update_(this.dataRoot, NOT_PHASED);
                // The flag is set only after Update_ returns. If Update_ throws, initialized stays
                // false and the next Initialize tries again.
                this.initialized = true;
            }
            
            /// <summary>
            /// StopTracking.
            /// </summary>
            public void StopTracking()
            {
                // Drops the listeners that Connect registered on the two-way elements. Clearing
                // initialized afterwards re-arms Initialize, so the next Activated or Loading
                // event runs a full Update.
                this.bindingsTracking.ReleaseAllListeners();
                this.initialized = false;
            }
            
            /// <summary>
            /// DisconnectUnloadedObject(int connectionId).
            /// </summary>
            public void DisconnectUnloadedObject(int connectionId)
            {
                // Throws ArgumentException for any connection id, because the message states there
                // is nothing to disconnect. Callers must not route ids here and expect a normal
                // return.
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }
            
            /// <summary>
            /// SetDataRoot(object newDataRoot).
            /// </summary>
            public bool SetDataRoot(object newDataRoot)
            {
                // Listeners are released before the null check, so even a null root drops them. A
                // null root returns false and keeps dataRoot at its old value. initialized is not
                // cleared here either, so Initialize will not refresh; Update must be called to
                // push values from a new root.
                this.bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    // The root is converted to NoteDetailView with the CsWinRT As cast, because
                    // every later read starts from this type's ViewModel property.
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Cortex.App.Pages.Notes.NoteDetailView>(newDataRoot);
                    return true;
                }
                return false;
            }
            
            /// <summary>
            /// NoteDetailView_obj1_Bindings based event handler.
            /// </summary>
            public void Activated(object obj, global::Microsoft.UI.Xaml.WindowActivatedEventArgs data)
            {
                // The window-activation arguments are ignored. After the first Update, an
                // activation changes nothing unless StopTracking ran in between.
                this.Initialize();
            }
            
            /// <summary>
            /// NoteDetailView_obj1_Bindings based event handler.
            /// </summary>
            public void Loading(global::Microsoft.UI.Xaml.FrameworkElement src, object data)
            {
                // Same as Activated: Loading only funnels into Initialize, so the first of the two
                // events to arrive performs the update.
                this.Initialize();
            }
            /// <summary>
            /// Returns true whenever a ViewModel exists, even if SpeakersLabel itself is null; only
            /// a missing root or ViewModel gives false. Example: with a root whose ViewModel is
            /// null, TryGet_ViewModel returns true with null, this check fails, false comes back,
            /// and the speakers TextBlock keeps whatever text it had.
            /// </summary>
            private bool TryGet_ViewModel_SpeakersLabel(out string val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.SpeakersLabel;
                    return true;
                }
                val = default;
                return false;
            }
            /// <summary>
            /// Returns false only when dataRoot is null. A null ViewModel is still returned with
            /// true, which is why every property getter checks the object again before reading from
            /// it.
            /// </summary>
            private bool TryGet_ViewModel(out NoteDetailViewModel val)
            {
                if (this.TryGet_(out NoteDetailView o0) &&o0 != null)
                {
                    val = o0.ViewModel;
                    return true;
                }
                val = default;
                return false;
            }
            /// <summary>
            /// Always returns true and hands back dataRoot as it is, null included. The null check
            /// is left to TryGet_ViewModel.
            /// </summary>
            private bool TryGet_(out NoteDetailView val)
            {
                val = this.dataRoot;
                return true;
            }
            /// <summary>
            /// On false, the default value false never reaches the grid: the Invoke_ caller returns
            /// before computing a span.
            /// </summary>
            private bool TryGet_ViewModel_HasOpenQuestions(out bool val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.HasOpenQuestions;
                    return true;
                }
                val = default;
                return false;
            }
            /// <summary>
            /// Shared by two Invoke_ methods, the column and the span of the same StackPanel, so
            /// both read the same HasDecisions value in one pass.
            /// </summary>
            private bool TryGet_ViewModel_HasDecisions(out bool val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.HasDecisions;
                    return true;
                }
                val = default;
                return false;
            }
            /// <summary>
            /// Same pattern as the other string getters: true with the header whenever a ViewModel
            /// exists.
            /// </summary>
            private bool TryGet_ViewModel_OpenQuestionsHeader(out string val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.OpenQuestionsHeader;
                    return true;
                }
                val = default;
                return false;
            }
            private bool TryGet_ViewModel_DecisionsHeader(out string val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.DecisionsHeader;
                    return true;
                }
                val = default;
                return false;
            }
            /// <summary>
            /// Feeds DueWidth. A false return leaves the column width unchanged instead of applying
            /// the width for false.
            /// </summary>
            private bool TryGet_ViewModel_ShowsDue(out bool val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.ShowsDue;
                    return true;
                }
                val = default;
                return false;
            }
            /// <summary>
            /// Feeds SaidAtWidth and follows the same rule as ShowsDue.
            /// </summary>
            private bool TryGet_ViewModel_ShowsSaidAt(out bool val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.ShowsSaidAt;
                    return true;
                }
                val = default;
                return false;
            }
            /// <summary>
            /// ItemLabel, OwnerLabel, DueLabel and SaidAtLabel are read by four separate getters,
            /// one per column label, each walking the full chain from dataRoot again.
            /// </summary>
            private bool TryGet_ViewModel_ItemLabel(out string val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.ItemLabel;
                    return true;
                }
                val = default;
                return false;
            }
            private bool TryGet_ViewModel_OwnerLabel(out string val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.OwnerLabel;
                    return true;
                }
                val = default;
                return false;
            }
            private bool TryGet_ViewModel_DueLabel(out string val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.DueLabel;
                    return true;
                }
                val = default;
                return false;
            }
            private bool TryGet_ViewModel_SaidAtLabel(out string val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.SaidAtLabel;
                    return true;
                }
                val = default;
                return false;
            }
            /// <summary>
            /// Same chain as the label getters above, for the action items label.
            /// </summary>
            private bool TryGet_ViewModel_ActionItemsLabel(out string val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.ActionItemsLabel;
                    return true;
                }
                val = default;
                return false;
            }
            private bool TryGet_ViewModel_StepsHeader(out string val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.StepsHeader;
                    return true;
                }
                val = default;
                return false;
            }
            /// <summary>
            /// The two remaining header getters below repeat the chain for key points and cast.
            /// </summary>
            private bool TryGet_ViewModel_KeyPointsHeader(out string val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.KeyPointsHeader;
                    return true;
                }
                val = default;
                return false;
            }
            private bool TryGet_ViewModel_CastHeader(out string val)
            {
                if (this.TryGet_ViewModel(out NoteDetailViewModel o0) && o0 is not null)
                {
                    val = o0.CastHeader;
                    return true;
                }
                val = default;
                return false;
            }
            /// <summary>
            /// Trace: the getter yields SpeakersLabel, Upper converts it, and the result is written
            /// to the TextBlock for id 35. If the getter fails, the method returns before Upper is
            /// called, so a missing ViewModel never reaches Upper.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_162519263(int phase)
            {
                if (this.TryGet_ViewModel_SpeakersLabel(out string o0) == false)
                {
                    return;
                }
                string c0 = global::Cortex.App.Pages.Notes.NoteDetailView.Upper(o0);
                // Text bindings test NOT_PHASED or bit 0 but not DATA_CHANGED. A phase that
                // carries only DATA_CHANGED leaves the text as it was, while the column bindings
                // below still update.
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj35, c0, null);
                }
            }
            /// <summary>
            /// The only binding that reads HasOpenQuestions. ColumnsSpanned turns it into the
            /// ColumnSpan for the StackPanel of id 50.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_ColumnsSpanned_862970260(int phase)
            {
                if (this.TryGet_ViewModel_HasOpenQuestions(out bool o0) == false)
                {
                    return;
                }
                int c0 = global::Cortex.App.Pages.Notes.NoteDetailView.ColumnsSpanned(o0);
                // Unlike the text bindings, the layout bindings also accept DATA_CHANGED, so spans
                // and columns refresh on data-change phases.
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Grid_ColumnSpan(this.obj50, c0);
                }
            }
            /// <summary>
            /// Sets Grid.Column on the StackPanel of id 51 from SecondColumn(HasDecisions). Update_
            /// runs this just before the span binding for the same element, so the panel's column
            /// and span move together.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_SecondColumn_4019073638(int phase)
            {
                if (this.TryGet_ViewModel_HasDecisions(out bool o0) == false)
                {
                    return;
                }
                int c0 = global::Cortex.App.Pages.Notes.NoteDetailView.SecondColumn(o0);
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Grid_Column(this.obj51, c0);
                }
            }
            /// <summary>
            /// Reuses ColumnsSpanned, like the binding for id 50, but with HasDecisions, and writes
            /// the span of the panel for id 51.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_ColumnsSpanned_4019073638(int phase)
            {
                if (this.TryGet_ViewModel_HasDecisions(out bool o0) == false)
                {
                    return;
                }
                int c0 = global::Cortex.App.Pages.Notes.NoteDetailView.ColumnsSpanned(o0);
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Grid_ColumnSpan(this.obj51, c0);
                }
            }
            /// <summary>
            /// Upper of OpenQuestionsHeader goes to the TextBlock for id 52, with the same early
            /// return as the other text bindings.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_45042983(int phase)
            {
                if (this.TryGet_ViewModel_OpenQuestionsHeader(out string o0) == false)
                {
                    return;
                }
                string c0 = global::Cortex.App.Pages.Notes.NoteDetailView.Upper(o0);
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj52, c0, null);
                }
            }
            /// <summary>
            /// Upper of DecisionsHeader goes to the TextBlock for id 59.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_1243616437(int phase)
            {
                if (this.TryGet_ViewModel_DecisionsHeader(out string o0) == false)
                {
                    return;
                }
                string c0 = global::Cortex.App.Pages.Notes.NoteDetailView.Upper(o0);
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj59, c0, null);
                }
            }
            /// <summary>
            /// DueWidth maps ShowsDue to a GridLength for the ColumnDefinition of id 79. Whatever
            /// that helper returns for false becomes the column width, so hiding the column depends
            /// on it.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_DueWidth_3301277529(int phase)
            {
                if (this.TryGet_ViewModel_ShowsDue(out bool o0) == false)
                {
                    return;
                }
                global::Microsoft.UI.Xaml.GridLength c0 = global::Cortex.App.Pages.Notes.NoteDetailView.DueWidth(o0);
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ColumnDefinition_Width(this.obj79, c0);
                }
            }
            /// <summary>
            /// The same pattern as DueWidth, for ShowsSaidAt and the ColumnDefinition of id 80.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_SaidAtWidth_273441535(int phase)
            {
                if (this.TryGet_ViewModel_ShowsSaidAt(out bool o0) == false)
                {
                    return;
                }
                global::Microsoft.UI.Xaml.GridLength c0 = global::Cortex.App.Pages.Notes.NoteDetailView.SaidAtWidth(o0);
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ColumnDefinition_Width(this.obj80, c0);
                }
            }
            /// <summary>
            /// The four column-label bindings starting here each fill one TextBlock, ids 81 to 84,
            /// with Upper of its label.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_2094927580(int phase)
            {
                if (this.TryGet_ViewModel_ItemLabel(out string o0) == false)
                {
                    return;
                }
                string c0 = global::Cortex.App.Pages.Notes.NoteDetailView.Upper(o0);
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj81, c0, null);
                }
            }
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_4107497018(int phase)
            {
                if (this.TryGet_ViewModel_OwnerLabel(out string o0) == false)
                {
                    return;
                }
                string c0 = global::Cortex.App.Pages.Notes.NoteDetailView.Upper(o0);
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj82, c0, null);
                }
            }
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_2973578291(int phase)
            {
                if (this.TryGet_ViewModel_DueLabel(out string o0) == false)
                {
                    return;
                }
                string c0 = global::Cortex.App.Pages.Notes.NoteDetailView.Upper(o0);
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj83, c0, null);
                }
            }
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_752713617(int phase)
            {
                if (this.TryGet_ViewModel_SaidAtLabel(out string o0) == false)
                {
                    return;
                }
                string c0 = global::Cortex.App.Pages.Notes.NoteDetailView.Upper(o0);
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj84, c0, null);
                }
            }
            /// <summary>
            /// Upper of ActionItemsLabel goes to the TextBlock for id 85.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_3081302119(int phase)
            {
                if (this.TryGet_ViewModel_ActionItemsLabel(out string o0) == false)
                {
                    return;
                }
                string c0 = global::Cortex.App.Pages.Notes.NoteDetailView.Upper(o0);
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj85, c0, null);
                }
            }
            /// <summary>
            /// Upper of StepsHeader goes to the TextBlock for id 87.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_677616803(int phase)
            {
                if (this.TryGet_ViewModel_StepsHeader(out string o0) == false)
                {
                    return;
                }
                string c0 = global::Cortex.App.Pages.Notes.NoteDetailView.Upper(o0);
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj87, c0, null);
                }
            }
            /// <summary>
            /// Upper of KeyPointsHeader goes to the TextBlock for id 93.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_603670514(int phase)
            {
                if (this.TryGet_ViewModel_KeyPointsHeader(out string o0) == false)
                {
                    return;
                }
                string c0 = global::Cortex.App.Pages.Notes.NoteDetailView.Upper(o0);
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj93, c0, null);
                }
            }
            /// <summary>
            /// Upper of CastHeader goes to the TextBlock for id 98, the last text binding in the
            /// pass.
            /// </summary>
            private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_1633074391(int phase)
            {
                if (this.TryGet_ViewModel_CastHeader(out string o0) == false)
                {
                    return;
                }
                string c0 = global::Cortex.App.Pages.Notes.NoteDetailView.Upper(o0);
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Cortex.App.Pages.Notes.NoteDetailView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj98, c0, null);
                }
            }
            private void CompleteUpdate(int phase)
            {
                // The current set is taken aside and a fresh dictionary is put in its place before
                // anything runs. A delegate that queues more work while running lands in the new
                // dictionary and waits for the next pass, so the loop does not modify the
                // collection it is enumerating.
                System.Collections.Generic.Dictionary<string, NoteDetailView_obj1_Bindings.InvokeFunctionDelegate> vtorCopy = this.PendingFunctionBindings;
                this.PendingFunctionBindings = new System.Collections.Generic.Dictionary<string, NoteDetailView_obj1_Bindings.InvokeFunctionDelegate>();
                // Each pending entry runs once with the same phase. Keys are strings, so at most
                // one delegate per key is pending. The run order follows the dictionary's
                // enumeration, which that type does not guarantee.
                foreach(NoteDetailView_obj1_Bindings.InvokeFunctionDelegate vtor in vtorCopy.Values)
                {
                    vtor.Invoke(phase);
                }
            }
            // Update_
            private void Update_(global::Cortex.App.Pages.Notes.NoteDetailView obj, int phase)
            {
                // A null root skips only the ViewModel step. The fixed values and function-binding
                // steps below still run.
                if (obj != null)
                {
                    // The ViewModel step runs for the initial pass, for data changes and for bit
                    // 0, the same mask the layout bindings use.
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        // The ViewModel step comes before the function-binding steps below, so
                        // they run after the ViewModel's own bindings in this pass.
                        this.Update_ViewModel(obj.ViewModel, phase);
                    }
                }
                // A static value passed on every pass, independent of the root and the ViewModel.
                this.Update_Cortex_App_Theme_StudioLook_OutsideStudio(global::Cortex.App.Theme.StudioLook.OutsideStudio, phase);
                // A fixed string literal handed to its update step on every pass.
                this.Update_Cortex_App_Pages_Notes_NotesGlyphs_Search("\uE721", phase);
                // One step per Invoke_ method, in the same order as the methods are declared,
                // including the column and span pair for the panel of id 51.
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_162519263(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_ColumnsSpanned_862970260(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_SecondColumn_4019073638(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_ColumnsSpanned_4019073638(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_45042983(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_1243616437(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_DueWidth_3301277529(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_SaidAtWidth_273441535(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_2094927580(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_4107497018(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_2973578291(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_752713617(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_3081302119(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_677616803(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_603670514(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_1633074391(phase);
                // A fixed text literal, updated like the values above regardless of the ViewModel.
                this.Update_Cortex_App_Pages_Details_DetailsText_Retry("Retry", phase);
                // CompleteUpdate runs last, after every step above, so any delegate those steps
                // leave in PendingFunctionBindings runs within this same pass.
                this.CompleteUpdate(phase);
            }
        };
    }
}
