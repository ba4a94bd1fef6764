/*
 * Pushes the fields of three row models, NoteLine, NoteActionRow and NoteStep, onto the elements
 * of item templates inside NoteDetailView, with one binding object per template. Connect first
 * stores each template element under its numeric id and keeps the root Grid only weakly. Data then
 * arrives either through DataContextChangedHandler, which calls SetDataRoot and then Update, or
 * through ProcessBindings from a list container. In ProcessBindings, phase 0 stores the item and
 * detaches that handler from the Grid. Every write is gated by a phase mask in which NOT_PHASED
 * means all bindings and 1 << phase selects one phase, and every binding shown is tied to phase 0.
 * The NoteActionRow binder also queues five values computed by static NoteDetailView functions in
 * a keyed dictionary and applies them in CompleteUpdate at the end of each pass.
 */
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Windows.UI.Text;

namespace Cortex.App.Pages.Notes;

public sealed partial class NoteDetailView : UserControl, global::Microsoft.UI.Xaml.Markup.IComponentConnector
{
    /// <summary>
    /// Binds one NoteLine to a template whose root Grid (id 62) holds two TextBlocks (63, 64) and a
    /// Button (65). Text goes to 63. Who goes to 64, and HasWho sets 64's visibility. SaidAt,
    /// HasSaidAt and JumpLabel all target 65, as its content, visibility and automation name.
    /// Nothing listens for property changes, so values are pushed only when Update or
    /// ProcessBindings runs.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IDataTemplateExtension")]
    private sealed class NoteDetailView_obj62_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, INoteDetailView_Bindings
    {
        /// <summary>
        /// Holds the last non-null object given to SetDataRoot. Update reads it, while
        /// ProcessBindings pushes the item it is handed rather than this field.
        /// </summary>
        private global::Cortex.App.Pages.Notes.NoteLine dataRoot;
        /// <summary>
        /// Set after a full Update or a phase-0 ProcessBindings. Initialize checks it so that an
        /// already filled template isn't refreshed a second time.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// This is int.MinValue, with only bit 31 set. Every gate tests the phase against
        /// NOT_PHASED | 1, so this value passes all of them and means "push every binding whatever
        /// the phase".
        /// </summary>
        private const int NOT_PHASED = -2147483648;
        private const int DATA_CHANGED = 1073741824;
        /// <summary>
        /// Makes the removal of DataContextChangedHandler in ProcessBindings happen at most once
        /// per binding object.
        /// </summary>
        private bool removedDataContextHandler;
        /// <summary>
        /// The root Grid is held weakly and read only to reach it when detaching the handler. If
        /// the Grid has been collected, the detach is simply skipped.
        /// </summary>
        private global::System.WeakReference obj62;
        private global::Microsoft.UI.Xaml.Controls.TextBlock obj63;
        private global::Microsoft.UI.Xaml.Controls.TextBlock obj64;
        private global::Microsoft.UI.Xaml.Controls.Button obj65;

        public NoteDetailView_obj62_Bindings()
        {
        }

        /// <summary>
        /// Stores each template element under its connection id; ids outside 62 to 65 fall to
        /// default and are ignored. Debug.Assert only fires in debug builds, and in other builds an
        /// element of the wrong type reaches the cast and throws InvalidCastException.
        /// </summary>
        public void Connect(int connectionId, object target)
        {
            switch(connectionId)
            {
                case 62:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.Grid, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.Grid");
                obj62 = new global::System.WeakReference((global::Microsoft.UI.Xaml.Controls.Grid)target);
                break;
                case 63:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.TextBlock, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.TextBlock");
                obj63 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                break;
                case 64:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.TextBlock, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.TextBlock");
                obj64 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                break;
                case 65:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.Button, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.Button");
                obj65 = (global::Microsoft.UI.Xaml.Controls.Button)target;
                break;
                default:
                break;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            // No element in this template carries nested bindings, so every id gets null.
            return null;
        }

        // <summary>
        // Invoked when the FrameworkElement receives DataContextChanged event. Calls Update method. 
        // </summary>
        public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
        {
            // A null new DataContext leaves dataRoot unchanged and skips Update, so the elements
            // keep showing the previous line.
            if (SetDataRoot(args.NewValue))
            {
                Update();
            }
        }

        public bool ProcessBinding(uint phase)
        {
            // Only the phased path through ProcessBindings is handled; calling this overload
            // throws every time.
            throw new global::System.NotSupportedException();
        }

        /// <summary>
        /// Adapter for a list's ContainerContentChanging event. It forwards item, index and phase,
        /// and returns the next phase, which the inner overload always sets to -1, so no later
        /// phase is requested.
        /// </summary>
        public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
        {
            int nextPhase = -1;
            ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
            return nextPhase;
        }

        /// <summary>
        /// Recycle has an empty body in this class, so resetting the template leaves the elements
        /// and dataRoot as they are.
        /// </summary>
        public void ResetTemplate()
        {
            Recycle();
        }

        /// <summary>
        /// Phase 0 is the setup step: it records the item, detaches the DataContext handler once so
        /// later DataContext changes on the Grid no longer trigger Update, and marks the object
        /// initialized. Every phase then pushes the handed item through Update_ with the mask 1
        /// &lt;&lt; phase.
        /// </summary>
        public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
        {
            nextPhase = -1;
            if (phase == 0)
            {
                nextPhase = -1;
                // The result is ignored. A null item leaves the old dataRoot in place, while
                // Update_ below still receives the null item and writes nothing.
                SetDataRoot(item);
                if (!removedDataContextHandler)
                {
                    // The flag is set before the Grid is looked up, so a collected Grid means the
                    // detach is never retried.
                    removedDataContextHandler = true;
                    global::Microsoft.UI.Xaml.Controls.Grid obj = obj62.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                    if (obj != null)
                    {
                        obj.DataContextChanged -= DataContextChangedHandler;
                    }
                }

                // Set even when the item was null, so a later Initialize won't run a full Update.
                initialized = true;
            }

            // Phase 0 gives mask 1, which passes the NOT_PHASED | 1 gate and writes all six
            // values. Phase 1 gives 2, and 2 & (int.MinValue | 1) is 0, so later phases change
            // nothing. The cast throws InvalidCastException for a non-null item that isn't a
            // NoteLine.
            Update_((global::Cortex.App.Pages.Notes.NoteLine) item, 1 << phase);
        }

        // <summary>
        // Does not recycle every binding part because it might be re-used before Unloaded happens.
        // </summary>
        public void Recycle()
        {
        }

        // <summary>
        // Processes the item with phases.
        // </summary>
        public void Initialize()
        {
            // After a phase-0 ProcessBindings or any Update, initialized is true and this call
            // does nothing.
            if (!initialized)
            {
                Update();
            }
        }

        // <summary>
        // Update all phases and childs.
        // </summary>
        public void Update()
        {
            // NOT_PHASED passes every gate, so all bindings are written from dataRoot. With a null
            // dataRoot nothing is written, yet initialized still becomes true.
            Update_(dataRoot, NOT_PHASED);
            initialized = true;
        }

        // <summary>
        // Stop all tracking
        // </summary>
        public void StopTracking()
        {
        }

        public void DisconnectUnloadedObject(int connectionId)
        {
            // No element in this template can be disconnected this way, so any id throws
            // ArgumentException.
            throw new global::System.ArgumentException("No unloadable elements to disconnect.");
        }

        // <summary>
        // Sets the binding DataContext.
        // </summary>
        public bool SetDataRoot(global::System.Object newDataRoot)
        {
            // Null is rejected so the last good line stays. A non-null value of another type
            // throws InvalidCastException at the cast.
            if(newDataRoot != null)
            {
                dataRoot = (global::Cortex.App.Pages.Notes.NoteLine) newDataRoot;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads each NoteLine property once and hands it to a per-property method; a null item
        /// writes nothing at all. Each callee repeats the same phase test, so a mask that fails
        /// here would also be stopped there.
        /// </summary>
        private void Update_(global::Cortex.App.Pages.Notes.NoteLine obj, int phase)
        {
            if(obj != null)
            {
                // True for NOT_PHASED (bit 31) or phase 0 (bit 0). For example, 1 & 0x80000001 is
                // 1 and passes, while 4 & 0x80000001 is 0 and fails.
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Update_Text(obj.Text, phase);
                    Update_Who(obj.Who, phase);
                    Update_HasWho(obj.HasWho, phase);
                    Update_SaidAt(obj.SaidAt, phase);
                    Update_HasSaidAt(obj.HasSaidAt, phase);
                    Update_JumpLabel(obj.JumpLabel, phase);
                }
            }
        }
        private void Update_Text(global::System.String obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // The line's Text goes to the first TextBlock (63).
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj63, obj, null);
            }
        }
        private void Update_Who(global::System.String obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // Who and HasWho both target TextBlock 64: its text here and its visibility below.
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj64, obj, null);
            }
        }
        private void Update_HasWho(global::System.Boolean obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // true becomes Visible and false becomes Collapsed, so a line without HasWho gives
                // TextBlock 64 no layout space.
                Update_HasWho_Cast_HasWho_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        // <summary>
        // Casts HasWho to <see cref="global::Microsoft.UI.Xaml.Visibility"/>.
        // </summary>
        private void Update_HasWho_Cast_HasWho_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj64, obj);
            }
        }
        private void Update_SaidAt(global::System.String obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // SaidAt is shown as the content of Button 65. HasSaidAt and JumpLabel set its
                // visibility and automation name, so one button carries three bindings.
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj65, obj, null);
            }
        }
        private void Update_HasSaidAt(global::System.Boolean obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // Collapsed when HasSaidAt is false, hiding the button together with its content.
                Update_HasSaidAt_Cast_HasSaidAt_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        // <summary>
        // Casts HasSaidAt to <see cref="global::Microsoft.UI.Xaml.Visibility"/>.
        // </summary>
        private void Update_HasSaidAt_Cast_HasSaidAt_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj65, obj);
            }
        }
        private void Update_JumpLabel(global::System.String obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // JumpLabel becomes the accessible name of Button 65 rather than visible text, so
                // assistive tools read it in place of the SaidAt content.
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj65, obj, null);
            }
        }
    }

    /// <summary>
    /// Binds one NoteActionRow to a template rooted at Grid 68, with two ColumnDefinitions, three
    /// Buttons, four TextBlocks and an Ellipse. Plain properties are written directly. Five values
    /// derived by static NoteDetailView functions are queued and applied at the end of each Update_
    /// pass: two column widths, a foreground, text decorations and an ellipse fill. A tracking
    /// helper is created in the constructor and released in SetDataRoot, Recycle and StopTracking.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IDataTemplateExtension")]
    private sealed class NoteDetailView_obj68_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, INoteDetailView_Bindings
    {
        /// <summary>
        /// Set by SetDataRoot. The queued function bindings read their input through TryGet_, which
        /// returns this field, not the item passed to Update_.
        /// </summary>
        private global::Cortex.App.Pages.Notes.NoteActionRow dataRoot;
        private bool initialized;
        private const int NOT_PHASED = -2147483648;
        private const int DATA_CHANGED = 1073741824;
        private bool removedDataContextHandler;
        private global::System.WeakReference obj68;
        private global::Microsoft.UI.Xaml.Controls.ColumnDefinition obj69;
        private global::Microsoft.UI.Xaml.Controls.ColumnDefinition obj70;
        private global::Microsoft.UI.Xaml.Controls.Button obj71;
        private global::Microsoft.UI.Xaml.Controls.TextBlock obj72;
        private global::Microsoft.UI.Xaml.Controls.TextBlock obj73;
        private global::Microsoft.UI.Xaml.Controls.Button obj74;
        private global::Microsoft.UI.Xaml.Controls.TextBlock obj75;
        private global::Microsoft.UI.Xaml.Controls.Button obj76;
        private global::Microsoft.UI.Xaml.Shapes.Ellipse obj77;
        private global::Microsoft.UI.Xaml.Controls.TextBlock obj78;

        public NoteDetailView_obj68_Bindings()
        {
            // Created here so that bindingsTracking is non-null before SetDataRoot, Recycle or
            // StopTracking use it. The helper holds this object only weakly.
            this.bindingsTracking = new NoteDetailView_obj68_BindingsTracking(this);
        }

        /// <summary>
        /// Stores elements 68 to 78 by id and ignores any other id. The asserts behave as in the
        /// NoteLine binder, and in non-debug builds a wrong type throws at the cast.
        /// </summary>
        public void Connect(int connectionId, object target)
        {
            switch(connectionId)
            {
                case 68:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.Grid, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.Grid");
                obj68 = new global::System.WeakReference((global::Microsoft.UI.Xaml.Controls.Grid)target);
                break;
                case 69:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.ColumnDefinition, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.ColumnDefinition");
                obj69 = (global::Microsoft.UI.Xaml.Controls.ColumnDefinition)target;
                break;
                case 70:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.ColumnDefinition, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.ColumnDefinition");
                obj70 = (global::Microsoft.UI.Xaml.Controls.ColumnDefinition)target;
                break;
                case 71:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.Button, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.Button");
                obj71 = (global::Microsoft.UI.Xaml.Controls.Button)target;
                break;
                case 72:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.TextBlock, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.TextBlock");
                obj72 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                break;
                case 73:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.TextBlock, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.TextBlock");
                obj73 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                break;
                case 74:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.Button, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.Button");
                obj74 = (global::Microsoft.UI.Xaml.Controls.Button)target;
                break;
                case 75:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.TextBlock, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.TextBlock");
                obj75 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                break;
                case 76:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.Button, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.Button");
                obj76 = (global::Microsoft.UI.Xaml.Controls.Button)target;
                break;
                case 77:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Shapes.Ellipse, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Shapes.Ellipse");
                obj77 = (global::Microsoft.UI.Xaml.Shapes.Ellipse)target;
                break;
                case 78:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.TextBlock, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.TextBlock");
                obj78 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                break;
                default:
                break;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            // No nested binding connectors exist in this template, so every id gets null.
            return null;
        }

        // <summary>
        // Invoked when the FrameworkElement receives DataContextChanged event. Calls Update method. 
        // </summary>
        public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
        {
            // A null DataContext still releases tracking inside SetDataRoot, but it skips Update
            // and keeps the previous row.
            if (SetDataRoot(args.NewValue))
            {
                Update();
            }
        }

        public bool ProcessBinding(uint phase)
        {
            // Only the phased ProcessBindings path is handled; this overload throws every time.
            throw new global::System.NotSupportedException();
        }

        public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
        {
            int nextPhase = -1;
            // The inner overload always writes -1, so no later phase is requested from the list.
            ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
            return nextPhase;
        }

        public void ResetTemplate()
        {
            Recycle();
        }

        /// <summary>
        /// Same setup as the NoteLine binder, with one difference that matters here. The queued
        /// function bindings read dataRoot, so storing the item before Update_ runs lets phase 0
        /// evaluate them against the item just handed in.
        /// </summary>
        public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
        {
            nextPhase = -1;
            if (phase == 0)
            {
                nextPhase = -1;
                // If the item is null, dataRoot keeps the previous row. The five function bindings
                // that Update_ queues unconditionally are then evaluated against that earlier row.
                SetDataRoot(item);
                if (!removedDataContextHandler)
                {
                    removedDataContextHandler = true;
                    // If the Grid has been collected, Target is null and the handler stays
                    // attached. The flag above is already set, so the detach isn't retried.
                    global::Microsoft.UI.Xaml.Controls.Grid obj = obj68.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                    if (obj != null)
                    {
                        obj.DataContextChanged -= DataContextChangedHandler;
                    }
                }

                initialized = true;
            }

            Update_((global::Cortex.App.Pages.Notes.NoteActionRow) item, 1 << (int)phase);
        }

        // <summary>
        // Does not recycle every binding part because it might be re-used before Unloaded happens.
        // </summary>
        public void Recycle()
        {
            // ReleaseAllListeners has an empty body, so this leaves the elements, dataRoot and the
            // pending queue untouched.
            bindingsTracking.ReleaseAllListeners();
        }

        // <summary>
        // Processes the item with phases.
        // </summary>
        public void Initialize()
        {
            if (!initialized)
            {
                Update();
            }
        }

        // <summary>
        // Update all phases and childs.
        // </summary>
        public void Update()
        {
            Update_(dataRoot, NOT_PHASED);
            initialized = true;
        }

        // <summary>
        // Stop all tracking
        // </summary>
        public void StopTracking()
        {
            // Clearing initialized means the next Initialize performs a full Update again.
            bindingsTracking.ReleaseAllListeners();
            initialized = false;
        }

        public void DisconnectUnloadedObject(int connectionId)
        {
            throw new global::System.ArgumentException("No unloadable elements to disconnect.");
        }

        // <summary>
        // Sets the binding DataContext.
        // </summary>
        public bool SetDataRoot(global::System.Object newDataRoot)
        {
            // Listeners are released before the null check, so even a rejected null value goes
            // through the release step.
            this.bindingsTracking.ReleaseAllListeners();
            if(newDataRoot != null)
            {
                dataRoot = (global::Cortex.App.Pages.Notes.NoteActionRow) newDataRoot;
                return true;
            }
            return false;
        }

        // <summary>
        // Read functions for x:Phase bindings.
        // </summary>
        private bool TryGet_ShowsDue(out global::System.Boolean val)
        {
            // Fails only when dataRoot is null. In that case val is false and the caller skips its
            // update instead of using that false.
            global::Cortex.App.Pages.Notes.NoteActionRow obj;
            if (TryGet_(out obj) && obj != null)
            {
                val = obj.ShowsDue;
                return true;
            }

            val = default(global::System.Boolean);
            return false;
        }

        private bool TryGet_(out global::Cortex.App.Pages.Notes.NoteActionRow val)
        {
            // Always succeeds and yields dataRoot, null included, so each caller tests obj != null
            // itself.
            val = dataRoot;
            return true;
        }

        private bool TryGet_ShowsSaidAt(out global::System.Boolean val)
        {
            global::Cortex.App.Pages.Notes.NoteActionRow obj;
            if (TryGet_(out obj) && obj != null)
            {
                val = obj.ShowsSaidAt;
                return true;
            }

            val = default(global::System.Boolean);
            return false;
        }

        private bool TryGet_Done(out global::System.Boolean val)
        {
            global::Cortex.App.Pages.Notes.NoteActionRow obj;
            if (TryGet_(out obj) && obj != null)
            {
                val = obj.Done;
                return true;
            }

            val = default(global::System.Boolean);
            return false;
        }

        // <summary>
        // Update functions for x:Phase bindings
        // </summary>
        private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_DueWidth_2834209926(int phase)
        {
            // With no row, the column width is left as it was.
            if (!TryGet_ShowsDue(out global::System.Boolean val_global__System_Boolean))
            {
                return;
            }
            // Re-evaluate the x:Phase Function binding
            var newValue = global::Cortex.App.Pages.Notes.NoteDetailView.DueWidth((global::System.Boolean)(val_global__System_Boolean));
            // The width is computed before this test. An Invoke is only queued after the same test
            // has passed for the same mask, so in practice it passes here too.
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // ShowsDue controls the width of the first column (69) through DueWidth.
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ColumnDefinition_Width(obj69, newValue);
            }
        }

        private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_SaidAtWidth_2824894112(int phase)
        {
            if (!TryGet_ShowsSaidAt(out global::System.Boolean val_global__System_Boolean))
            {
                return;
            }
            // Re-evaluate the x:Phase Function binding
            var newValue = global::Cortex.App.Pages.Notes.NoteDetailView.SaidAtWidth((global::System.Boolean)(val_global__System_Boolean));
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // ShowsSaidAt drives the width of column 70 in the same way.
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ColumnDefinition_Width(obj70, newValue);
            }
        }

        private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_ItemInk_1414245946(int phase)
        {
            // ItemInk, Struck and CheckFill all read Done. They set the foreground and decorations
            // of TextBlock 75 and the fill of Ellipse 77.
            if (!TryGet_Done(out global::System.Boolean val_global__System_Boolean))
            {
                return;
            }
            // Re-evaluate the x:Phase Function binding
            var newValue = global::Cortex.App.Pages.Notes.NoteDetailView.ItemInk((global::System.Boolean)(val_global__System_Boolean));
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj75, newValue, null);
            }
        }

        private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Struck_1414245946(int phase)
        {
            if (!TryGet_Done(out global::System.Boolean val_global__System_Boolean))
            {
                return;
            }
            // Re-evaluate the x:Phase Function binding
            var newValue = global::Cortex.App.Pages.Notes.NoteDetailView.Struck((global::System.Boolean)(val_global__System_Boolean));
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_TextDecorations(obj75, newValue);
            }
        }

        private void Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_CheckFill_1414245946(int phase)
        {
            if (!TryGet_Done(out global::System.Boolean val_global__System_Boolean))
            {
                return;
            }
            // Re-evaluate the x:Phase Function binding
            var newValue = global::Cortex.App.Pages.Notes.NoteDetailView.CheckFill((global::System.Boolean)(val_global__System_Boolean));
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Shapes_Shape_Fill(obj77, newValue, null);
            }
        }

        // <summary>
        // Complete Function binding updates
        // </summary>
        private void CompleteUpdate(int phase)
        {
            // The queue is swapped for a fresh dictionary before any function runs. An entry
            // queued while invoking therefore lands in the next pass instead of changing the
            // collection being enumerated. The five functions write five distinct properties, so
            // the unspecified Dictionary order doesn't change the result.
            Dictionary<string, InvokeFunctionDelegate> ifbDict = this.PendingFunctionBindings;
            this.PendingFunctionBindings = new Dictionary<string, InvokeFunctionDelegate>();
            foreach (InvokeFunctionDelegate invokeFunction in ifbDict.Values)
            {
                // Every queued function receives the same mask that started this pass.
                invokeFunction(phase);
            }
        }
        // <summary>
        // Update_ methods for updating individual bindings
        // </summary>
        private void Update_(global::Cortex.App.Pages.Notes.NoteActionRow obj, int phase)
        {
            // With a row, each property is written or queued. The five function bindings are then
            // queued again regardless, even for a null row.
            if(obj != null)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Update_ShowsDue(obj.ShowsDue, phase);
                    Update_ShowsSaidAt(obj.ShowsSaidAt, phase);
                    Update_CanCheck(obj.CanCheck, phase);
                    Update_CheckName(obj.CheckName, phase);
                    Update_CheckLabel(obj.CheckLabel, phase);
                    Update_Owner(obj.Owner, phase);
                    Update_Due(obj.Due, phase);
                    Update_SaidAt(obj.SaidAt, phase);
                    Update_HasSaidAt(obj.HasSaidAt, phase);
                    Update_JumpLabel(obj.JumpLabel, phase);
                    Update_Content(obj.Content, phase);
                    Update_Done(obj.Done, phase);
                    Update_LinkLabel(obj.LinkLabel, phase);
                    Update_HasLink(obj.HasLink, phase);
                }
            }
            // Keys are strings, so re-queuing a function that Update_ShowsDue or Update_Done
            // already queued just overwrites its entry. A NOT_PHASED pass ends with exactly five
            // entries, each run once. With phase 1 (mask 2), nothing is queued and CompleteUpdate
            // finds an empty dictionary.
            Update_Cortex_App_Pages_Notes_NoteDetailView_M_DueWidth_2834209926(phase);
            Update_Cortex_App_Pages_Notes_NoteDetailView_M_SaidAtWidth_2824894112(phase);
            Update_Cortex_App_Pages_Notes_NoteDetailView_M_ItemInk_1414245946(phase);
            Update_Cortex_App_Pages_Notes_NoteDetailView_M_Struck_1414245946(phase);
            Update_Cortex_App_Pages_Notes_NoteDetailView_M_CheckFill_1414245946(phase);
            // Find all the x:Bind Function bindings and call them
            CompleteUpdate(phase);
        }
        // ShowsDue
        private void Update_ShowsDue(global::System.Boolean obj, int phase)
        {
            // ShowsDue is never written to an element directly. Its only effect is to queue
            // DueWidth, which later reads the value again from dataRoot.
            Update_Cortex_App_Pages_Notes_NoteDetailView_M_DueWidth_2834209926(phase);
        }
        private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_DueWidth_2834209926(int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
            // Assigning through the indexer rather than Add means queuing the same key twice in
            // one pass never throws.
            this.PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_DueWidth_2834209926"] = Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_DueWidth_2834209926;
            }
        }
        // ShowsSaidAt
        private void Update_ShowsSaidAt(global::System.Boolean obj, int phase)
        {
            Update_Cortex_App_Pages_Notes_NoteDetailView_M_SaidAtWidth_2824894112(phase);
        }
        private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_SaidAtWidth_2824894112(int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
            this.PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_SaidAtWidth_2824894112"] = Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_SaidAtWidth_2824894112;
            }
        }
        private void Update_CanCheck(global::System.Boolean obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // One flag both allows pointer hits and makes Button 71 a tab stop. A row with
                // CanCheck false can neither be clicked nor reached with the keyboard.
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_IsHitTestVisible(obj71, obj);
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_IsTabStop(obj71, obj);
            }
        }
        private void Update_CheckName(global::System.String obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // CheckName is the accessible name of Button 71, and CheckLabel below is its
                // tooltip.
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj71, obj, null);
            }
        }
        private void Update_CheckLabel(global::System.String obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj71, obj, null);
            }
        }
        private void Update_Owner(global::System.String obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // Owner goes to TextBlock 72 and Due to TextBlock 73.
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj72, obj, null);
            }
        }
        private void Update_Due(global::System.String obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj73, obj, null);
            }
        }
        private void Update_SaidAt(global::System.String obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // SaidAt is the visible content of Button 74, while JumpLabel below sets its
                // accessible name.
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj74, obj, null);
            }
        }
        private void Update_HasSaidAt(global::System.Boolean obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                Update_HasSaidAt_Cast_HasSaidAt_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        // <summary>
        // Casts HasSaidAt to <see cref="global::Microsoft.UI.Xaml.Visibility"/>.
        // </summary>
        private void Update_HasSaidAt_Cast_HasSaidAt_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj74, obj);
            }
        }
        private void Update_JumpLabel(global::System.String obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj74, obj, null);
            }
        }
        private void Update_Content(global::System.String obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // Content is the text of TextBlock 75, whose foreground and decorations come from
                // the Done-based function bindings.
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj75, obj, null);
            }
        }
        // Done
        private void Update_Done(global::System.Boolean obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // Done shows TextBlock 78 when true and collapses it when false. It also queues
                // the three Done-based functions below, whatever the phase test gave.
                Update_Done_Cast_Done_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
            Update_Cortex_App_Pages_Notes_NoteDetailView_M_ItemInk_1414245946(phase);
            Update_Cortex_App_Pages_Notes_NoteDetailView_M_Struck_1414245946(phase);
            Update_Cortex_App_Pages_Notes_NoteDetailView_M_CheckFill_1414245946(phase);
        }
        private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_ItemInk_1414245946(int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
            this.PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_ItemInk_1414245946"] = Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_ItemInk_1414245946;
            }
        }
        private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_Struck_1414245946(int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
            this.PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_Struck_1414245946"] = Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Struck_1414245946;
            }
        }
        private void Update_LinkLabel(global::System.String obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // The same string is used for the visible content and the accessible name of
                // Button 76.
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj76, obj, null);
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj76, obj, null);
            }
        }
        private void Update_HasLink(global::System.Boolean obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                // HasLink false collapses Button 76, so an empty link label takes no space.
                Update_HasLink_Cast_HasLink_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        // <summary>
        // Casts HasLink to <see cref="global::Microsoft.UI.Xaml.Visibility"/>.
        // </summary>
        private void Update_HasLink_Cast_HasLink_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj76, obj);
            }
        }
        private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_CheckFill_1414245946(int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
            this.PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_CheckFill_1414245946"] = Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_CheckFill_1414245946;
            }
        }
        // <summary>
        // Casts Done to <see cref="global::Microsoft.UI.Xaml.Visibility"/>.
        // </summary>
        private void Update_Done_Cast_Done_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if ((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj78, obj);
            }
        }

        /// <summary>
        /// Created in the constructor and never replaced.
        /// </summary>
        private NoteDetailView_obj68_BindingsTracking bindingsTracking;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode]
        private class NoteDetailView_obj68_BindingsTracking
        {
            /// <summary>
            /// Weak so that the helper never keeps the bindings object alive on its own.
            /// </summary>
            private global::System.WeakReference<NoteDetailView_obj68_Bindings> weakRefToBindingObj;

            public NoteDetailView_obj68_BindingsTracking(NoteDetailView_obj68_Bindings obj)
            {
                weakRefToBindingObj = new global::System.WeakReference<NoteDetailView_obj68_Bindings>(obj);
            }

            /// <summary>
            /// Once the bindings object is collected, the reference is dropped and listeners are
            /// released. Every later call returns null without trying again.
            /// </summary>
            public NoteDetailView_obj68_Bindings TryGetBindingObject()
            {
                NoteDetailView_obj68_Bindings bindingObject = null;
                if (weakRefToBindingObj != null)
                {
                    weakRefToBindingObj.TryGetTarget(out bindingObject);
                    if (bindingObject == null)
                    {
                        weakRefToBindingObj = null;
                        ReleaseAllListeners();
                    }
                }
                return bindingObject;
            }

            /// <summary>
            /// Empty body: this class subscribes to no change notifications, so there is nothing to
            /// undo.
            /// </summary>
            public void ReleaseAllListeners()
            {
            }

        }

        /// <summary>
        /// Queue of function bindings keyed by name. The Update_..._M_ methods fill it and
        /// CompleteUpdate empties it once per pass.
        /// </summary>
        private Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new Dictionary<string, InvokeFunctionDelegate>();
        /// <summary>
        /// The argument is the phase mask of the pass in progress.
        /// </summary>
        private delegate void InvokeFunctionDelegate(int phase);
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IDataTemplateExtension")]
    private sealed partial class NoteDetailView_obj90_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, INoteDetailView_Bindings
    {
        /// <summary>
        /// Binds one NoteStep to a template rooted at Grid 90, with TextBlocks 91 and 92; this
        /// field holds the step being shown.
        /// </summary>
        private global::Cortex.App.Pages.Notes.NoteStep dataRoot;
        private bool initialized;
        private const int NOT_PHASED = -2147483648;
        private const int DATA_CHANGED = 1073741824;
        private bool removedDataContextHandler;
        /// <summary>
        /// The root Grid is held weakly, as in the other two binding objects.
        /// </summary>
        private global::System.WeakReference obj90;
        private global::Microsoft.UI.Xaml.Controls.TextBlock obj91;
        private global::Microsoft.UI.Xaml.Controls.TextBlock obj92;

        public NoteDetailView_obj90_Bindings()
        {
        }

        /// <summary>
        /// Stores elements 90 to 92 by id and ignores any other id; a wrong type throws at the cast
        /// in non-debug builds.
        /// </summary>
        public void Connect(int connectionId, object target)
        {
            switch(connectionId)
            {
                case 90:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.Grid, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.Grid");
                obj90 = new global::System.WeakReference((global::Microsoft.UI.Xaml.Controls.Grid)target);
                break;
                case 91:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.TextBlock, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.TextBlock");
                obj91 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                break;
                case 92:
                global::System.Diagnostics.Debug.Assert(target is global::Microsoft.UI.Xaml.Controls.TextBlock, $"Element {connectionId} ({target.GetType()}) is not the expected type Microsoft.UI.Xaml.Controls.TextBlock");
                obj92 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                break;
                default:
                break;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            // No nested binding connectors exist in this template, so every id gets null.
            return null;
        }

        // <summary>
        // Invoked when the FrameworkElement receives DataContextChanged event. Calls Update method. 
        // </summary>
        public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
        {
            // Update runs only when SetDataRoot reports that it accepted the new value.
            if (SetDataRoot(args.NewValue))
            {
                Update();
            }
        }

        public bool ProcessBinding(uint phase)
        {
            // Only the phased ProcessBindings path is handled; this overload throws every time.
            throw new global::System.NotSupportedException();
        }

        public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
        {
            // Whatever the inner overload writes to nextPhase is passed straight back to the list.
            int nextPhase = -1;
            ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
            return nextPhase;
        }

        public void ResetTemplate()
        {
            // Resetting the template only delegates to Recycle.
            Recycle();
        }
    }
}
