#pragma warning disable 1591

namespace Cortex.App.Shell
{
    /// <summary>
    /// DesktopControlPage.
    /// </summary>
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IUIElementOverrides")]
    public sealed partial class DesktopControlPage : global::Microsoft.UI.Xaml.Controls.UserControl, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.Markup.IComponentConnector")]
        private partial class DesktopControlPage_obj1_Bindings : global::Microsoft.UI.Xaml.Markup.IComponentConnector, IDesktopControlPage_Bindings
        {
            /// <summary>
            /// Connect(Int32, Object).
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                case 3:
                    this.obj3 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 4:
                    this.obj4 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 5:
                    this.obj5 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    break;
                case 6:
                    this.obj6 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 7:
                    this.obj7 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 8:
                    this.obj8 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 9:
                    this.obj9 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                    break;
                case 10:
                    this.obj10 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 11:
                    this.obj11 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 12:
                    this.obj12 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 13:
                    this.obj13 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 14:
                    this.obj14 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 15:
                    this.obj15 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 16:
                    this.obj16 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 17:
                    this.obj17 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 18:
                    this.obj18 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 19:
                    this.obj19 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.SettingsDropdown>(target);
                    break;
                case 20:
                    this.obj20 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 21:
                    this.obj21 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 22:
                    this.obj22 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 23:
                    this.obj23 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBox>(target);
                    break;
                case 24:
                    this.obj24 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 25:
                    this.obj25 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 26:
                    this.obj26 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Shapes.Ellipse>(target);
                    break;
                case 27:
                    this.obj27 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 28:
                    this.obj28 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 29:
                    this.obj29 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 30:
                    this.obj30 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton>(target);
                    bindingsTracking.RegisterTwoWayListener_30(obj30);
                    break;
                case 31:
                    this.obj31 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 32:
                    this.obj32 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 33:
                    this.obj33 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 34:
                    this.obj34 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton>(target);
                    bindingsTracking.RegisterTwoWayListener_34(obj34);
                    break;
                case 35:
                    this.obj35 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 36:
                    this.obj36 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 37:
                    this.obj37 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 38:
                    this.obj38 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 39:
                    this.obj39 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.SettingsDropdown>(target);
                    break;
                case 40:
                    this.obj40 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 41:
                    this.obj41 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 42:
                    this.obj42 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    break;
                case 43:
                    this.obj43 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 44:
                    this.obj44 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    break;
                case 45:
                    this.obj45 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 46:
                    this.obj46 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 47:
                    this.obj47 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 48:
                    this.obj48 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 49:
                    this.obj49 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 50:
                    this.obj50 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 51:
                    this.obj51 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton>(target);
                    bindingsTracking.RegisterTwoWayListener_51(obj51);
                    break;
                case 52:
                    this.obj52 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 53:
                    this.obj53 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 54:
                    this.obj54 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 55:
                    this.obj55 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 56:
                    this.obj56 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 57:
                    this.obj57 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton>(target);
                    bindingsTracking.RegisterTwoWayListener_57(obj57);
                    break;
                case 58:
                    this.obj58 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 59:
                    this.obj59 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 60:
                    this.obj60 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 62:
                    this.obj62 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 63:
                    this.obj63 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 64:
                    this.obj64 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 65:
                    this.obj65 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 66:
                    this.obj66 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 67:
                    this.obj67 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton>(target);
                    bindingsTracking.RegisterTwoWayListener_67(obj67);
                    break;
                case 68:
                    this.obj68 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 69:
                    this.obj69 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 70:
                    this.obj70 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 71:
                    this.obj71 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 72:
                    this.obj72 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 73:
                    this.obj73 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 74:
                    this.obj74 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.SettingsDropdown>(target);
                    break;
                case 75:
                    this.obj75 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 76:
                    this.obj76 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 77:
                    this.obj77 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    break;
                case 78:
                    this.obj78 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    break;
                case 79:
                    this.obj79 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                    break;
                case 80:
                    this.obj80 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    break;
                case 81:
                    this.obj81 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 82:
                    this.obj82 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 83:
                    this.obj83 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 85:
                    this.obj85 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    break;
                case 86:
                    this.obj86 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 87:
                    this.obj87 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 88:
                    this.obj88 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 89:
                    this.obj89 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 90:
                    this.obj90 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 91:
                    this.obj91 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 92:
                    this.obj92 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 93:
                    this.obj93 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 94:
                    this.obj94 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 95:
                    this.obj95 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 96:
                    this.obj96 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 97:
                    this.obj97 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.SettingsDropdown>(target);
                    break;
                case 98:
                    this.obj98 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 99:
                    this.obj99 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 100:
                    this.obj100 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 101:
                    this.obj101 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                case 102:
                    this.obj102 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 103:
                    this.obj103 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 104:
                    this.obj104 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                    break;
                case 105:
                    this.obj105 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.RadioButton>(target);
                    bindingsTracking.RegisterTwoWayListener_105(obj105);
                    break;
                case 106:
                    this.obj106 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.RadioButton>(target);
                    bindingsTracking.RegisterTwoWayListener_106(obj106);
                    break;
                case 107:
                    this.obj107 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.RadioButton>(target);
                    bindingsTracking.RegisterTwoWayListener_107(obj107);
                    break;
                case 108:
                    this.obj108 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 109:
                    this.obj109 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 110:
                    this.obj110 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                case 111:
                    this.obj111 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton>(target);
                    bindingsTracking.RegisterTwoWayListener_111(obj111);
                    break;
                case 112:
                    this.obj112 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 113:
                    this.obj113 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 114:
                    this.obj114 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.InfoButton>(target);
                    break;
                default:
                    break;
                }
            }

            /// <summary>
            /// GetBindingConnector(Int32, Object).
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
                return returnValue;
            }

            /// <summary>
            /// Initialize()
            /// </summary>
            public void Initialize()
            {
                if (!this.initialized)
                {
                    this.Update();
                }
            }

            /// <summary>
            /// Update()
            /// </summary>
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
            }

            /// <summary>
            /// StopTracking()
            /// </summary>
            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
                this.initialized = false;
            }

            /// <summary>
            /// DisconnectUnloadedObject(Int32).
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            /// <summary>
            /// SetDataRoot(Object).
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool SetDataRoot(global::System.Object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Cortex.App.Shell.DesktopControlPage>(newDataRoot);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Activated(...).
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Activated(global::System.Object obj, global::Microsoft.UI.Xaml.WindowActivatedEventArgs data)
            {
                Initialize();
            }

            /// <summary>
            /// Loading(...).
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Loading(global::Microsoft.UI.Xaml.FrameworkElement src, object data)
            {
                Initialize();
            }
            

            /// <summary>
            /// TryGet_ViewModel_HasPrimaryProject.
            /// </summary>
            private bool TryGet_ViewModel_HasPrimaryProject(out global::System.Boolean val)
            {
                global::Cortex.App.Settings.DesktopControlSettingsViewModel obj;
                if (this.TryGet_ViewModel(out obj) && obj is not null)
                {
                    val = obj.HasPrimaryProject;
                    return true;
                }
                val = default;
                return false;
            }
            
            /// <summary>
            /// TryGet_ViewModel.
            /// </summary>
            private bool TryGet_ViewModel(out global::Cortex.App.Settings.DesktopControlSettingsViewModel val)
            {
                global::Cortex.App.Shell.DesktopControlPage obj;
                if (this.TryGet_(out obj) && obj != (global::Microsoft.UI.Xaml.Controls.UserControl)null)
                {
                    val = obj.ViewModel;
                    return true;
                }
                val = default;
                return false;
            }
            
            /// <summary>
            /// TryGet_.
            /// </summary>
            private bool TryGet_(out global::Cortex.App.Shell.DesktopControlPage val)
            {
                val = this.dataRoot;
                return true;
            }

            /// <summary>
            /// TryGet_ViewModel_LinkTone.
            /// </summary>
            private bool TryGet_ViewModel_LinkTone(out global::Cortex.App.Shared.Tone val)
            {
                global::Cortex.App.Settings.DesktopControlSettingsViewModel obj;
                if (this.TryGet_ViewModel(out obj) && obj is not null)
                {
                    val = obj.LinkTone;
                    return true;
                }
                val = default;
                return false;
            }

            /// <summary>
            /// TryGet_ViewModel_WakeWordStatusTone.
            /// </summary>
            private bool TryGet_ViewModel_WakeWordStatusTone(out global::Cortex.App.Shared.Tone val)
            {
                global::Cortex.App.Settings.DesktopControlSettingsViewModel obj;
                if (this.TryGet_ViewModel(out obj) && obj is not null)
                {
                    val = obj.WakeWordStatusTone;
                    return true;
                }
                val = default;
                return false;
            }


            /// <summary>
            /// Invoke_Cortex_App_Shared_Show_M_IfNot(Boolean).
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void Invoke_Cortex_App_Shared_Show_M_IfNot_1678377716(int phase)
            {
                if (!this.TryGet_ViewModel_HasPrimaryProject(out global::System.Boolean obj0))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility value = global::Cortex.App.Shared.Show.IfNot(
                    obj0
                );
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj22, value);
                }
            }


            /// <summary>
            /// Invoke_Cortex_App_Shared_Ink_M_ToneBrush(Cortex.App.Shared.Tone).
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void Invoke_Cortex_App_Shared_Ink_M_ToneBrush_4219033961(int phase)
            {
                if (!this.TryGet_ViewModel_LinkTone(out global::Cortex.App.Shared.Tone obj0))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush value = global::Cortex.App.Shared.Ink.ToneBrush(
                    obj0
                );
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Shapes_Shape_Fill(obj26, value, null);
                }
            }

            /// <summary>
            /// Invoke_Cortex_App_Shared_Ink_M_ToneBrush(Cortex.App.Shared.Tone).
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void Invoke_Cortex_App_Shared_Ink_M_ToneBrush_3718626479(int phase)
            {
                if (!this.TryGet_ViewModel_WakeWordStatusTone(out global::Cortex.App.Shared.Tone obj0))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush value = global::Cortex.App.Shared.Ink.ToneBrush(
                    obj0
                );
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj69, value, null);
                }
            }


            /// <summary>
            /// CompleteUpdate()
            /// </summary>
            private void CompleteUpdate(int phase)
            {
                global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> functions = this.PendingFunctionBindings;
                this.PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach (InvokeFunctionDelegate function in functions.Values)
                {
                    function(phase);
                }
            }

            /// <summary>
            /// DesktopControlPage.Update_([object], [Int32])
            /// </summary>
            private void Update_(global::Cortex.App.Shell.DesktopControlPage obj, int phase)
            {
                if (obj != (global::Microsoft.UI.Xaml.Controls.UserControl)null)
                {
                    if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        this.Update_ViewModel((global::Cortex.App.Settings.DesktopControlSettingsViewModel)obj.ViewModel, phase);
                    }
                }
                else
                {
                    if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        this.UpdateFallback_ViewModel(phase);
                    }
                }
                this.Update_Cortex_App_Settings_DesktopControlText_Title((global::System.String)global::Cortex.App.Settings.DesktopControlText.Title, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_AttentionGroup((global::System.String)global::Cortex.App.Settings.DesktopControlText.AttentionGroup, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_AdvancedGroup((global::System.String)global::Cortex.App.Settings.DesktopControlText.AdvancedGroup, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_Footer((global::System.String)global::Cortex.App.Settings.DesktopControlText.Footer, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_FooterInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.FooterInfo, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_StartOverTitle((global::System.String)global::Cortex.App.Settings.DesktopControlText.StartOverTitle, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_StartOverMessage((global::System.String)global::Cortex.App.Settings.DesktopControlText.StartOverMessage, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_Cancel((global::System.String)global::Cortex.App.Settings.DesktopControlText.Cancel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_StartOverConfirm((global::System.String)global::Cortex.App.Settings.DesktopControlText.StartOverConfirm, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_StartOverLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.StartOverLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_MicrophoneOpen((global::System.String)global::Cortex.App.Settings.DesktopControlText.MicrophoneOpen, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_MicrophoneSettingsUri((global::System.String)global::Cortex.App.Settings.DesktopControlText.MicrophoneSettingsUri, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_MicrophoneLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.MicrophoneLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_MicrophoneInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.MicrophoneInfo, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_MusicServiceLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.MusicServiceLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_MusicServiceInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.MusicServiceInfo, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_PrimaryProjectPrompt((global::System.String)global::Cortex.App.Settings.DesktopControlText.PrimaryProjectPrompt, phase);
                this.Update_Cortex_App_Shared_Show_M_IfNot_1678377716(phase);
                this.Update_Cortex_App_Settings_DesktopControlText_PrimaryProjectLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.PrimaryProjectLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_PrimaryProjectInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.PrimaryProjectInfo, phase);
                this.Update_Cortex_App_Shared_Ink_M_ToneBrush_4219033961(phase);
                this.Update_Cortex_App_Settings_DesktopControlText_LinkLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.LinkLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_LinkInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.LinkInfo, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_ControlAppsLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.ControlAppsLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_ControlAppsHint((global::System.String)global::Cortex.App.Settings.DesktopControlText.ControlAppsHint, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_ControlAppsInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.ControlAppsInfo, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_AutoRunLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.AutoRunLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_AutoRunHint((global::System.String)global::Cortex.App.Settings.DesktopControlText.AutoRunHint, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_AutoRunDesktopModeHint((global::System.String)global::Cortex.App.Settings.DesktopControlText.AutoRunDesktopModeHint, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_AutoRunInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.AutoRunInfo, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_ModelPlanLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.ModelPlanLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_ModelPlanInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.ModelPlanInfo, phase);
                this.Update_Cortex_App_Settings_DictationText_Title((global::System.String)global::Cortex.App.Settings.DictationText.Title, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_KeyReset((global::System.String)global::Cortex.App.Settings.DesktopControlText.KeyReset, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_KeyUseAnyway((global::System.String)global::Cortex.App.Settings.DesktopControlText.KeyUseAnyway, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_KeyCancel((global::System.String)global::Cortex.App.Settings.DesktopControlText.KeyCancel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_DesktopModeKeyLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.DesktopModeKeyLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_KeyChangeDesktopModeName((global::System.String)global::Cortex.App.Settings.DesktopControlText.KeyChangeDesktopModeName, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_CallKeyLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.CallKeyLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_KeyChangeCallName((global::System.String)global::Cortex.App.Settings.DesktopControlText.KeyChangeCallName, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_HotkeyChange((global::System.String)global::Cortex.App.Settings.DesktopControlText.HotkeyChange, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_HotkeyLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.HotkeyLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_HotkeyInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.HotkeyInfo, phase);
                this.Update_Cortex_App_Shared_Ink_M_ToneBrush_3718626479(phase);
                this.Update_Cortex_App_Settings_DesktopControlText_OrbPinLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.OrbPinLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_OrbPinInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.OrbPinInfo, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_PastRunsLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.PastRunsLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_DesktopAccessCheck((global::System.String)global::Cortex.App.Settings.DesktopControlText.DesktopAccessCheck, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_DesktopAccessLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.DesktopAccessLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_MethodLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.MethodLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_MethodInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.MethodInfo, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_HandsLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.HandsLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_HandsShowMe((global::System.String)global::Cortex.App.Settings.DesktopControlText.HandsShowMe, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_HandsGhost((global::System.String)global::Cortex.App.Settings.DesktopControlText.HandsGhost, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_HandsOff((global::System.String)global::Cortex.App.Settings.DesktopControlText.HandsOff, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_HandsHint((global::System.String)global::Cortex.App.Settings.DesktopControlText.HandsHint, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_HandsInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.HandsInfo, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_ControlLabel((global::System.String)global::Cortex.App.Settings.DesktopControlText.ControlLabel, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_ControlHint((global::System.String)global::Cortex.App.Settings.DesktopControlText.ControlHint, phase);
                this.Update_Cortex_App_Settings_DesktopControlText_ControlInfo((global::System.String)global::Cortex.App.Settings.DesktopControlText.ControlInfo, phase);
                CompleteUpdate(phase);
            }
            private void Update_Cortex_App_Settings_DesktopControlText_Title(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj3, obj, null);
                }
            }

            private void Update_Cortex_App_Settings_DesktopControlText_AttentionGroup(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj4, obj, null);
                }
            }
        };
    }
}
