/*
 * Binds TranscriptEntry view-model items onto controls inside CallView, using three nested binding
 * classes that share one pattern. Each class receives its element references through Connect. It
 * takes a data item either from a list container's ProcessBindings call or from its root grid's
 * DataContextChanged event, and keeps that item in dataRoot. For the two fully shown classes, a
 * pass writes Text, SpokenLine, Speaker, Stamp and ShowsSpeaker straight onto a copy button, text
 * blocks and a stack panel. Values computed by CallView.RunMargin and Show.IfText are instead
 * queued by key in PendingFunctionBindings and run together in CompleteUpdate after the direct
 * writes. Only a full update (NOT_PHASED) or container phase 0 writes anything, and each tracking
 * helper holds only a weak reference back to its binding object.
 */
namespace Cortex.App.Call
{
    public sealed partial class CallView : global::Microsoft.UI.Xaml.Controls.UserControl, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class CallView_obj54_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            global::Cortex.App.Call.CallView.ICallView_Bindings
        {
            // IComponentConnector

            public void Connect(int connectionId, global::System.Object target)
            {
                // Stores each element under its connection id: the root grid (54) is held through
                // a WeakReference, and the other elements are held directly; any id outside 54 to
                // 59 falls to default and is ignored.
                switch(connectionId)
                {
                    case 54:
                        // Because the grid is held weakly, obj54.Target can read back null after
                        // collection, so the margin invoker tests it with a pattern match before
                        // writing. ProcessBindings reads obj54.Target without checking obj54
                        // itself, so Connect must have run for id 54 before phase 0 arrives.
                        obj54 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 55:
                        // This stack panel's Visibility follows ShowsSpeaker, through
                        // Update_ShowsSpeaker_Cast_ShowsSpeaker_To_Visibility.
                        obj55 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 56:
                        // The copy button receives the same Text value that obj57 displays.
                        obj56 = global::WinRT.CastExtensions.As<global::Cortex.App.Call.CallCopyButton>(target);
                        break;
                    case 57:
                        // obj57 shows Text and takes its automation name from SpokenLine, so a
                        // screen reader can announce something other than the visible text.
                        obj57 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 58:
                        // obj58 displays Speaker.
                        obj58 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 59:
                        // obj59 displays Stamp, and its Visibility comes from Show.IfText applied
                        // to Stamp.
                        obj59 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    default:
                        break;
                }
                return;
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, global::System.Object target)
            {
                // Returning null means there is no nested connector, so Connect is the only place
                // these ids are handled.
                return null;
            }

            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                // If NewValue is null, SetDataRoot returns false, so no Update runs and the
                // previous dataRoot and the values already on screen stay as they were. A non-null
                // value triggers a full NOT_PHASED pass.
                if(SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            // IDataTemplateComponent

            public bool ProcessBinding(uint phase)
            {
                // The single-argument phase entry is not supported, so a container must drive this
                // object through the ProcessBindings overloads or it gets NotSupportedException.
                throw new global::System.NotSupportedException();
            }

            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                // The container's phase is cast to int and forwarded. The -1 that comes back tells
                // the container that no later phase is requested for this item.
                ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                return nextPhase;
            }

            public void ResetTemplate()
            {
                // Resetting a template only drops listeners; dataRoot and initialized stay set
                // until the next phase 0 replaces the data root.
                Recycle();
            }

            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                // Only phase 0 rebinds the data root. Any other phase goes straight to Update_
                // with its phase bit.
                switch(phase)
                {
                    case 0:
                        nextPhase = -1;
                        // The return value is ignored. For a null item the previous dataRoot stays
                        // in place while Update_ below receives null, so the direct writes are
                        // skipped but the queued RunMargin and IfText invokers still run against
                        // the old dataRoot.
                        SetDataRoot(item);
                        if(!removedDataContextHandler)
                        {
                            removedDataContextHandler = true;
                            // After this, changes to the grid's DataContext no longer reach
                            // Update, and the container's ProcessBindings calls feed this object
                            // instead. The flag makes this detach happen once per instance, and a
                            // collected grid makes the pattern match fail, so nothing is detached.
                            if (obj54.Target is global::Microsoft.UI.Xaml.FrameworkElement element1) element1.DataContextChanged -= DataContextChangedHandler;
                        }
                        // Setting initialized here makes a later Initialize call a no-op, so it
                        // does not overwrite what phase 0 just wrote.
                        initialized = true;
                        break;
                    default:
                        break;
                }
                // The phase number becomes a bit. Phase 0 becomes 1, which passes the (NOT_PHASED
                // | 1) mask, so all writes run. Phase 1 becomes 2, and 2 & mask is 0, so nothing
                // is written, and CompleteUpdate finds nothing queued because every queuing step
                // uses the same mask.
                Update_(global::WinRT.CastExtensions.As<global::Cortex.App.ViewModels.TranscriptEntry>(item), 1 << phase);
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }

            // ICallView_Bindings

            public void Initialize()
            {
                // A full pass happens here only when neither phase 0 nor Update has run since
                // construction or the last StopTracking.
                if(!initialized)
                {
                    Update();
                }
            }

            public void Update()
            {
                // NOT_PHASED is bit 31, so every (NOT_PHASED | 1 << 0) test passes on a full
                // update whatever the phase.
                Update_(dataRoot, NOT_PHASED);
                initialized = true;
            }

            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
                // Clearing initialized makes the next Initialize call repeat a full Update.
                initialized = false;
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                // This throws for any connection id, because no element here is registered as
                // unloadable.
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(global::System.Object newDataRoot)
            {
                // Listeners are released before the root changes, and also when newDataRoot is
                // null and the old root is kept.
                bindingsTracking.ReleaseAllListeners();

                if(newDataRoot != null)
                {
                    // The projection cast turns the incoming object into a TranscriptEntry. Only
                    // non-null values reach it.
                    dataRoot = global::WinRT.CastExtensions.As<global::Cortex.App.ViewModels.TranscriptEntry>(newDataRoot);
                    return true;
                }
                return false;
            }

            // Update methods for each path node used in binding steps.
            private bool TryGet_ContinuesRun(out bool val)
            {
                // This fails only when dataRoot is null. Then val is false and the invoker returns
                // without touching the margin.
                if(TryGet_(out var bindingSource23) && bindingSource23 is not null)
                {
                    val = bindingSource23.ContinuesRun;
                    return true;
                }
                val = default(bool);
                return false;
            }

            private bool TryGet_(out global::Cortex.App.ViewModels.TranscriptEntry val)
            {
                // This always reports success, and a missing root shows up only as a null val that
                // the callers test.
                val = dataRoot;
                return true;
            }
            private bool TryGet_Stamp(out global::System.String val)
            {
                // This succeeds for any non-null dataRoot even when Stamp is null, so Show.IfText
                // can receive null.
                if(TryGet_(out var bindingSource26) && bindingSource26 is not null)
                {
                    val = bindingSource26.Stamp;
                    return true;
                }
                val = default(global::System.String);
                return false;
            }

            /// <summary>
            /// The margin is read from the current dataRoot rather than from the value Update_
            /// passed in, so it reflects the data as it stands when CompleteUpdate runs.
            /// </summary>
            private void Invoke_Cortex_App_Call_CallView_M_RunMargin_335857119(int phase)
            {
                if(!TryGet_ContinuesRun(out var bindingSource24))
                {
                    return;
                }

                // The Thickness is computed from ContinuesRun alone by CallView.RunMargin.
                global::Microsoft.UI.Xaml.Thickness targetValue = global::Cortex.App.Call.CallView.RunMargin(bindingSource24);

                // The margin is written only on a full update or phase 0, and only while the
                // weakly held grid is still alive.
                if(((phase & (NOT_PHASED | 1 << 0)) != 0) && obj54.Target is global::Microsoft.UI.Xaml.Controls.Grid castedTarget13 && castedTarget13 != null)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Margin(castedTarget13, targetValue);
                }
            }

            private void Invoke_Cortex_App_Shared_Show_M_IfText_3356150867(int phase)
            {
                if(!TryGet_Stamp(out var bindingSource27))
                {
                    return;
                }

                // The Visibility is computed from Stamp by Show.IfText.
                global::Microsoft.UI.Xaml.Visibility targetValue = global::Cortex.App.Shared.Show.IfText(bindingSource27);

                if(((phase & (NOT_PHASED | 1 << 0)) != 0))
                {
                    // Update_Stamp sets obj59's text in the direct pass, and this visibility write
                    // follows later, from CompleteUpdate.
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj59, targetValue);
                }
            }

            private void CompleteUpdate(int phase)
            {
                // The queue is swapped for a fresh dictionary before any invoker runs. An invoker
                // that queues again lands in the next batch instead of changing the collection
                // being enumerated, which would throw InvalidOperationException.
                var bindingFunctionsToCallThisUpdate = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach(InvokeFunctionDelegate invoker in bindingFunctionsToCallThisUpdate.Values)
                {
                    // Dictionary order is not guaranteed, but the two invokers write different
                    // targets (grid margin and obj59 visibility), so their order does not change
                    // the result.
                    invoker(phase);
                };
            }

            private void Update_(global::Cortex.App.ViewModels.TranscriptEntry obj, int phase)
            {
                // A null item skips every direct property write, but the function bindings below
                // are still queued.
                if(obj != null)
                {
                    if((phase & (NOT_PHASED | 1 << 0)) != 0)
                    {
                        // These direct writes run in this order, and each one checks the phase
                        // mask itself as well.
                        Update_ContinuesRun(obj.ContinuesRun, phase);
                        Update_ShowsSpeaker(obj.ShowsSpeaker, phase);
                        Update_Text(obj.Text, phase);
                        Update_SpokenLine(obj.SpokenLine, phase);
                        Update_Speaker(obj.Speaker, phase);
                        Update_Stamp(obj.Stamp, phase);
                    }
                }
                // Both function bindings are queued here unconditionally. RunMargin is also queued
                // by Update_ContinuesRun under the same key, so the dictionary holds one entry and
                // the invoker runs once per pass.
                Update_Cortex_App_Call_CallView_M_RunMargin_335857119(phase);
                Update_Cortex_App_Shared_Show_M_IfText_3356150867(phase);

                // Queued invokers run only after every direct setter, so computed values are
                // applied last.
                this.CompleteUpdate(phase);
            }

            /// <summary>
            /// The bool argument is not used, because the invoker re-reads ContinuesRun through
            /// TryGet_ContinuesRun when it runs.
            /// </summary>
            private void Update_ContinuesRun(bool obj, int phase)
            {
                Update_Cortex_App_Call_CallView_M_RunMargin_335857119(phase);
            }

            private void Update_Cortex_App_Call_CallView_M_RunMargin_335857119(int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    // Assigning by string key replaces any entry already queued, which collapses
                    // repeated requests into one call.
                    this.PendingFunctionBindings["Cortex_App_Call_CallView_M_RunMargin_335857119"] = this.Invoke_Cortex_App_Call_CallView_M_RunMargin_335857119;
                }
            }

            private void Update_ShowsSpeaker(bool obj, int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    // true maps to Visible and false to Collapsed.
                    Update_ShowsSpeaker_Cast_ShowsSpeaker_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }

            private void Update_ShowsSpeaker_Cast_ShowsSpeaker_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj55, obj);
                }
            }

            private void Update_Text(string obj, int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    // The copy button and obj57 receive the same Text in the same pass.
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Call_CallCopyButton_Text(obj56, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj57, obj, null);
                }
            }

            private void Update_SpokenLine(string obj, int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    // The automation name comes from SpokenLine, not from the Text shown in obj57.
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj57, obj, null);
                }
            }

            private void Update_Speaker(string obj, int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj58, obj, null);
                }
            }

            private void Update_Stamp(string obj, int phase)
            {
                // IfText is queued here only for a non-null Stamp, but Update_ queues the same key
                // afterward anyway, so the visibility is recomputed even when Stamp is null.
                if(obj != null)
                {
                    Update_Cortex_App_Shared_Show_M_IfText_3356150867(phase);
                }
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj59, obj, null);
                }
            }

            private void Update_Cortex_App_Shared_Show_M_IfText_3356150867(int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    // The same key is used here and by Update_Stamp, so at most one IfText invoker
                    // is pending.
                    this.PendingFunctionBindings["Cortex_App_Shared_Show_M_IfText_3356150867"] = this.Invoke_Cortex_App_Shared_Show_M_IfText_3356150867;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class CallView_obj54_BindingsTracking
            {
                /// <summary>
                /// The weak reference keeps the tracker from holding its binding object alive.
                /// </summary>
                global::System.WeakReference<CallView_obj54_Bindings> weakRefToBindingObj;

                public CallView_obj54_BindingsTracking(CallView_obj54_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<CallView_obj54_Bindings>(obj);
                }

                public CallView_obj54_Bindings TryGetBindingObject()
                {
                    // Once the binding object has been collected, the reference is cleared and
                    // listeners are released, so every later call returns null without trying
                    // again.
                    CallView_obj54_Bindings bindingObject = null;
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

                public void ReleaseAllListeners()
                {
                }
            }

            /// <summary>
            /// An invoker takes the same phase bits as Update_, so it applies its own phase mask
            /// before writing.
            /// </summary>
            private delegate void InvokeFunctionDelegate(int phase);
        }

        /// <summary>
        /// This class binds a TranscriptEntry in the same way as CallView_obj54_Bindings, onto
        /// elements 61 to 66.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        private class CallView_obj61_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            global::Cortex.App.Call.CallView.ICallView_Bindings
        {
            /// <summary>
            /// dataRoot is replaced only by a non-null value in SetDataRoot.
            /// </summary>
            private global::Cortex.App.ViewModels.TranscriptEntry dataRoot;
            /// <summary>
            /// initialized is set by phase 0 or Update and cleared by StopTracking, and it gates
            /// Initialize.
            /// </summary>
            private bool initialized = false;
            /// <summary>
            /// Bit 31 marks a full, unphased update, and every write check accepts it.
            /// </summary>
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            /// <summary>
            /// removedDataContextHandler ensures the DataContextChanged detach in phase 0 happens
            /// once per instance.
            /// </summary>
            private bool removedDataContextHandler = false;
            /// <summary>
            /// The root grid is held weakly, so its margin is written only while it is still alive.
            /// </summary>
            private global::System.WeakReference obj61;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj62;
            private global::Cortex.App.Call.CallCopyButton obj63;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj64;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj65;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj66;
            /// <summary>
            /// This tracker points back at this object only weakly.
            /// </summary>
            private CallView_obj61_BindingsTracking bindingsTracking;

            public CallView_obj61_Bindings()
            {
                // The tracker is created in the constructor because SetDataRoot, Recycle and
                // StopTracking all call into it.
                bindingsTracking = new CallView_obj61_BindingsTracking(this);
            }

            // IComponentConnector

            public void Connect(int connectionId, global::System.Object target)
            {
                // Ids 61 to 66 are stored, and any other id is ignored.
                switch(connectionId)
                {
                    case 61:
                        // ProcessBindings and the margin invoker read obj61.Target, so id 61 must
                        // be connected before phase 0.
                        obj61 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 62:
                        // obj62 is the panel whose Visibility follows ShowsSpeaker.
                        obj62 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 63:
                        // obj63 is the copy button that receives Text.
                        obj63 = global::WinRT.CastExtensions.As<global::Cortex.App.Call.CallCopyButton>(target);
                        break;
                    case 64:
                        // obj64 displays Text and carries SpokenLine as its automation name.
                        obj64 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 65:
                        // obj65 displays Speaker.
                        obj65 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 66:
                        // obj66 displays Stamp, with its visibility computed by Show.IfText.
                        obj66 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    default:
                        break;
                }
                return;
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, global::System.Object target)
            {
                // There are no nested connectors, so this always returns null.
                return null;
            }

            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                // A null DataContext leaves the bound values untouched, while a non-null one
                // triggers a full update.
                if(SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            // IDataTemplateComponent

            public bool ProcessBinding(uint phase)
            {
                // Calls must go through ProcessBindings, because this entry point always throws.
                throw new global::System.NotSupportedException();
            }

            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                // nextPhase always comes back as -1, so the container schedules no further phases.
                ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                return nextPhase;
            }

            public void ResetTemplate()
            {
                // ResetTemplate and Recycle only release listeners, and they leave dataRoot set.
                Recycle();
            }

            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                switch(phase)
                {
                    case 0:
                        nextPhase = -1;
                        // A null item keeps the previous dataRoot, which the queued function
                        // bindings then read.
                        SetDataRoot(item);
                        if(!removedDataContextHandler)
                        {
                            removedDataContextHandler = true;
                            // The handler is detached from the root grid once, after which updates
                            // come only from ProcessBindings or direct Update calls.
                            if (obj61.Target is global::Microsoft.UI.Xaml.FrameworkElement element0) element0.DataContextChanged -= DataContextChangedHandler;
                        }
                        initialized = true;
                        break;
                    default:
                        break;
                }
                // Phase 0 gives bit 1 and passes every write check, while later phases give higher
                // bits that match no check.
                Update_(global::WinRT.CastExtensions.As<global::Cortex.App.ViewModels.TranscriptEntry>(item), 1 << phase);
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }

            // ICallView_Bindings

            public void Initialize()
            {
                // Initialize does nothing once phase 0 or Update has set initialized.
                if(!initialized)
                {
                    Update();
                }
            }

            public void Update()
            {
                // A full pass uses the stored dataRoot with NOT_PHASED.
                Update_(dataRoot, NOT_PHASED);
                initialized = true;
            }

            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
                // After StopTracking, Initialize will run a full Update again.
                initialized = false;
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                // Every id throws, because nothing here is unloadable.
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(global::System.Object newDataRoot)
            {
                // Listeners are released before every root change attempt.
                bindingsTracking.ReleaseAllListeners();

                if(newDataRoot != null)
                {
                    dataRoot = global::WinRT.CastExtensions.As<global::Cortex.App.ViewModels.TranscriptEntry>(newDataRoot);
                    return true;
                }
                return false;
            }

            // Update methods for each path node used in binding steps.
            private bool TryGet_ContinuesRun(out bool val)
            {
                // This returns false only when dataRoot is null, which skips the margin write.
                if(TryGet_(out var bindingSource66) && bindingSource66 is not null)
                {
                    val = bindingSource66.ContinuesRun;
                    return true;
                }
                val = default(bool);
                return false;
            }

            private bool TryGet_(out global::Cortex.App.ViewModels.TranscriptEntry val)
            {
                // This always returns true, and nullness is left to the caller's is-not-null test.
                val = dataRoot;
                return true;
            }
            private bool TryGet_Stamp(out global::System.String val)
            {
                // This reports success even when Stamp is null, as long as dataRoot exists.
                if(TryGet_(out var bindingSource69) && bindingSource69 is not null)
                {
                    val = bindingSource69.Stamp;
                    return true;
                }
                val = default(global::System.String);
                return false;
            }

            private void Invoke_Cortex_App_Call_CallView_M_RunMargin_335857119(int phase)
            {
                if(!TryGet_ContinuesRun(out var bindingSource67))
                {
                    return;
                }

                // The margin depends only on ContinuesRun.
                global::Microsoft.UI.Xaml.Thickness targetValue = global::Cortex.App.Call.CallView.RunMargin(bindingSource67);

                // The Grid is written only when the phase mask passes and the weak reference is
                // still alive.
                if(((phase & (NOT_PHASED | 1 << 0)) != 0) && obj61.Target is global::Microsoft.UI.Xaml.Controls.Grid castedTarget0 && castedTarget0 != null)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Margin(castedTarget0, targetValue);
                }
            }

            private void Invoke_Cortex_App_Shared_Show_M_IfText_3356150867(int phase)
            {
                if(!TryGet_Stamp(out var bindingSource70))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility targetValue = global::Cortex.App.Shared.Show.IfText(bindingSource70);

                if(((phase & (NOT_PHASED | 1 << 0)) != 0))
                {
                    // The visibility write happens in CompleteUpdate, after the direct write of
                    // obj66's text.
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj66, targetValue);
                }
            }

            private void CompleteUpdate(int phase)
            {
                // The queue is swapped first, so invokers can queue into a fresh dictionary while
                // this batch is enumerated.
                var bindingFunctionsToCallThisUpdate = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach(InvokeFunctionDelegate invoker in bindingFunctionsToCallThisUpdate.Values)
                {
                    invoker(phase);
                };
            }

            private void Update_(global::Cortex.App.ViewModels.TranscriptEntry obj, int phase)
            {
                // A null item skips the direct writes, and both function bindings are still queued
                // below.
                if(obj != null)
                {
                    if((phase & (NOT_PHASED | 1 << 0)) != 0)
                    {
                        Update_ContinuesRun(obj.ContinuesRun, phase);
                        Update_ShowsSpeaker(obj.ShowsSpeaker, phase);
                        Update_Text(obj.Text, phase);
                        Update_SpokenLine(obj.SpokenLine, phase);
                        Update_Speaker(obj.Speaker, phase);
                        Update_Stamp(obj.Stamp, phase);
                    }
                }
                // Re-queuing under the same key as Update_ContinuesRun leaves a single pending
                // RunMargin call.
                Update_Cortex_App_Call_CallView_M_RunMargin_335857119(phase);
                Update_Cortex_App_Shared_Show_M_IfText_3356150867(phase);

                this.CompleteUpdate(phase);
            }

            private void Update_ContinuesRun(bool obj, int phase)
            {
                // The passed value is ignored, and the invoker re-reads ContinuesRun from
                // dataRoot.
                Update_Cortex_App_Call_CallView_M_RunMargin_335857119(phase);
            }

            private void Update_Cortex_App_Call_CallView_M_RunMargin_335857119(int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Call_CallView_M_RunMargin_335857119"] = this.Invoke_Cortex_App_Call_CallView_M_RunMargin_335857119;
                }
            }

            private void Update_ShowsSpeaker(bool obj, int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    // ShowsSpeaker maps true to Visible and false to Collapsed.
                    Update_ShowsSpeaker_Cast_ShowsSpeaker_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }

            private void Update_ShowsSpeaker_Cast_ShowsSpeaker_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj62, obj);
                }
            }

            private void Update_Text(string obj, int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    // One Text value goes to both the copy button and obj64.
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Call_CallCopyButton_Text(obj63, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj64, obj, null);
                }
            }

            private void Update_SpokenLine(string obj, int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    // The automation name comes from SpokenLine rather than from the displayed
                    // Text.
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj64, obj, null);
                }
            }

            private void Update_Speaker(string obj, int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj65, obj, null);
                }
            }

            private void Update_Stamp(string obj, int phase)
            {
                // The null check only decides whether to queue IfText early, because Update_
                // queues it unconditionally afterward.
                if(obj != null)
                {
                    Update_Cortex_App_Shared_Show_M_IfText_3356150867(phase);
                }
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj66, obj, null);
                }
            }

            private void Update_Cortex_App_Shared_Show_M_IfText_3356150867(int phase)
            {
                if((phase & (NOT_PHASED | 1 << 0)) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Shared_Show_M_IfText_3356150867"] = this.Invoke_Cortex_App_Shared_Show_M_IfText_3356150867;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class CallView_obj61_BindingsTracking
            {
                /// <summary>
                /// The weak back-reference lets the binding object be collected while the tracker
                /// still exists.
                /// </summary>
                global::System.WeakReference<CallView_obj61_Bindings> weakRefToBindingObj;

                public CallView_obj61_BindingsTracking(CallView_obj61_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<CallView_obj61_Bindings>(obj);
                }

                public CallView_obj61_Bindings TryGetBindingObject()
                {
                    // After the target is found collected, the reference is cleared and later
                    // calls return null directly.
                    CallView_obj61_Bindings bindingObject = null;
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

                public void ReleaseAllListeners()
                {
                }
            }

            private delegate void InvokeFunctionDelegate(int phase);
            /// <summary>
            /// This field starts as an empty dictionary, so the first CompleteUpdate has a
            /// collection to swap out and enumerate.
            /// </summary>
            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IDataTemplateExtension")]
        private partial class CallView_obj68_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            global::Cortex.App.Call.CallView.ICallView_Bindings
        {
            /// <summary>
            /// dataRoot is changed only through a non-null SetDataRoot call.
            /// </summary>
            private global::Cortex.App.ViewModels.TranscriptEntry dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            /// <summary>
            /// The root grid (68) is held weakly, and every other element is held directly.
            /// </summary>
            private global::System.WeakReference obj68;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj69;
            private global::Cortex.App.Call.CallCopyButton obj70;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj72;
            /// <summary>
            /// obj73 is the one RichTextBlock among these elements.
            /// </summary>
            private global::Microsoft.UI.Xaml.Controls.RichTextBlock obj73;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj74;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj75;
            /// <summary>
            /// obj76 and obj77 are Run elements, stored as Documents.Run rather than as controls.
            /// </summary>
            private global::Microsoft.UI.Xaml.Documents.Run obj76;
            private global::Microsoft.UI.Xaml.Documents.Run obj77;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj78;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj79;
            private CallView_obj68_BindingsTracking bindingsTracking;
            /// <summary>
            /// Pending invokers are keyed by name, so repeated requests within one pass collapse
            /// into one.
            /// </summary>
            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();

            public CallView_obj68_Bindings()
            {
                // Creating the tracker here keeps every later ReleaseAllListeners call from
                // hitting a null field.
                bindingsTracking = new CallView_obj68_BindingsTracking(this);
            }

            // IComponentConnector

            public void Connect(int connectionId, global::System.Object target)
            {
                // Ids 68 to 79 that have a case are stored, and any other id falls to default and
                // is ignored.
                switch(connectionId)
                {
                    case 68:
                        obj68 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 69:
                        obj69 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 70:
                        obj70 = global::WinRT.CastExtensions.As<global::Cortex.App.Call.CallCopyButton>(target);
                        break;
                    case 72:
                        obj72 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 73:
                        // The projection cast here targets RichTextBlock, unlike the TextBlock
                        // casts around it.
                        obj73 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.RichTextBlock>(target);
                        break;
                    case 74:
                        obj74 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 75:
                        obj75 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 76:
                        // The Run targets are cast to Documents.Run.
                        obj76 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        break;
                    case 77:
                        obj77 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        break;
                    case 78:
                        obj78 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 79:
                        obj79 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    default:
                        break;
                }
                return;
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, global::System.Object target)
            {
                // Returning null means Connect handles every element directly.
                return null;
            }

            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                // As in the other classes, a null DataContext causes no update.
                if(SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            // IDataTemplateComponent

            public bool ProcessBinding(uint phase)
            {
                // This class supports only the ProcessBindings overloads.
                throw new global::System.NotSupportedException();
            }

            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                return nextPhase;
            }

            public void ResetTemplate()
            {
                Recycle();
            }

            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                switch(phase)
                {
                    case 0:
                        nextPhase = -1;
                        SetDataRoot(item);
                        if(!removedDataContextHandler)
                        {
                            removedDataContextHandler = true;
                            // The root grid's DataContextChanged handler is detached once, and
                            // only while the grid is still alive.
                            if (obj68.Target is global::Microsoft.UI.Xaml.FrameworkElement element2) element2.DataContextChanged -= DataContextChangedHandler;
                        }
                        initialized = true;
                        break;
                    default:
                        break;
                }
                // Only phase 0 or a full update passes the write checks in Update_.
                Update_(global::WinRT.CastExtensions.As<global::Cortex.App.ViewModels.TranscriptEntry>(item), 1 << phase);
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }

            // ICallView_Bindings

            public void Initialize()
            {
                if(!initialized)
                {
                    // Initialize runs a full update only while initialized is false.
                    Update();
                }
            }

            public void Update()
            {
                Update_(dataRoot, NOT_PHASED);
                initialized = true;
            }

            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
                initialized = false;
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                // Any id throws, because no element here can be unloaded.
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(global::System.Object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();

                if(newDataRoot != null)
                {
                    // Only non-null roots are cast and stored.
                    dataRoot = global::WinRT.CastExtensions.As<global::Cortex.App.ViewModels.TranscriptEntry>(newDataRoot);
                    return true;
                }
                return false;
            }

            // Update methods for each path node used in binding steps.
            private bool TryGet_ContinuesRun(out bool val)
            {
                // This fails only for a null dataRoot, and then reports false as the default
                // value.
                if(TryGet_(out var bindingSource72) && bindingSource72 is not null)
                {
                    val = bindingSource72.ContinuesRun;
                    return true;
                }
                val = default(bool);
                return false;
            }

            private bool TryGet_(out global::Cortex.App.ViewModels.TranscriptEntry val)
            {
                // This always succeeds, and nullness is left to each TryGet_ caller.
                val = dataRoot;
                return true;
            }

            private bool TryGet_Text(out global::System.String val)
            {
                // Text is read from the current dataRoot when this runs, and a null Text still
                // counts as success.
                if(TryGet_(out var bindingSource74) && bindingSource74 is not null)
                {
                    val = bindingSource74.Text;
                    return true;
                }
                val = default(global::System.String);
                return false;
            }
        }
    }
}
