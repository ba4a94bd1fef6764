#pragma warning disable 1591

namespace Cortex.App.Call
{
    /// <summary>
    /// CallView.
    /// </summary>
    public sealed partial class 
#line default
#line hidden
        CallView : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        private partial class CallView_obj1_Bindings : global::Microsoft.UI.Xaml.Markup.IComponentConnector, ICallView_Bindings
        {
            public void Connect(int connectionId, object target)
            {
                switch (connectionId)
                {
                    case 99:
                        obj99 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 100:
                        obj100 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 101:
                        obj101 = global::WinRT.CastExtensions.As<CallToggleButton>(target);
                        return;
                    case 102:
                        obj102 = global::WinRT.CastExtensions.As<CallToggleButton>(target);
                        return;
                    case 103:
                        obj103 = global::WinRT.CastExtensions.As<CallToggleButton>(target);
                        return;
                    case 104:
                        obj104 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 105:
                        obj105 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 106:
                        obj106 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 109:
                        obj109 = global::WinRT.CastExtensions.As<CallCopyButton>(target);
                        return;
                    case 114:
                        obj114 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                        return;
                    case 115:
                        obj115 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 116:
                        obj116 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 117:
                        obj117 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 118:
                        obj118 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 119:
                        obj119 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 120:
                        obj120 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 121:
                        obj121 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBox>(target);
                        bindingsTracking.RegisterTwoWayListener_121(obj121);
                        return;
                    case 123:
                        obj123 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                        return;
                    case 124:
                        obj124 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                        return;
                    case 125:
                        obj125 = global::WinRT.CastExtensions.As<CallColumn>(target);
                        return;
                    case 126:
                        obj126 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ContentControl>(target);
                        return;
                    case 127:
                        obj127 = global::WinRT.CastExtensions.As<global::Cortex.App.Call.Coding.CodingSessionPanelView>(target);
                        return;
                    case 128:
                        obj128 = global::WinRT.CastExtensions.As<CallStatusBars>(target);
                        return;
                    case 129:
                        obj129 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 131:
                        obj131 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 132:
                        obj132 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 133:
                        obj133 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        return;
                    case 134:
                        obj134 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 135:
                        obj135 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 136:
                        obj136 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        return;
                    case 137:
                        obj137 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        return;
                    case 138:
                        obj138 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Hyperlink>(target);
                        return;
                    case 139:
                        obj139 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        return;
                    case 140:
                        obj140 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Hyperlink>(target);
                        return;
                    case 141:
                        obj141 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        return;
                    case 142:
                        obj142 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Hyperlink>(target);
                        return;
                    case 143:
                        obj143 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        return;
                    case 144:
                        obj144 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Hyperlink>(target);
                        return;
                    case 145:
                        obj145 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        return;
                    case 146:
                        obj146 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Hyperlink>(target);
                        return;
                    case 147:
                        obj147 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        return;
                    case 148:
                        obj148 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        return;
                    case 149:
                        obj149 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        return;
                    case 150:
                        obj150 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        return;
                    case 151:
                        obj151 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        return;
                    case 154:
                        obj154 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 155:
                        obj155 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 157:
                        obj157 = global::WinRT.CastExtensions.As<global::Cortex.App.Call.Coding.CodingGuideView>(target);
                        return;
                    case 158:
                        obj158 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                        return;
                    case 159:
                        obj159 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                        return;
                    case 160:
                        obj160 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ContentControl>(target);
                        return;
                    case 161:
                        obj161 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                        return;
                    case 162:
                        obj162 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 163:
                        obj163 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 166:
                        obj166 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ScrollViewer>(target);
                        return;
                    case 168:
                        obj168 = global::WinRT.CastExtensions.As<TranslateCaptionsPanel>(target);
                        return;
                    case 169:
                        obj169 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ContentControl>(target);
                        return;
                    case 170:
                        obj170 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 171:
                        obj171 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        return;
                    case 173:
                        obj173 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                        return;
                    case 174:
                        obj174 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                        return;
                    case 175:
                        obj175 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                        return;
                    case 176:
                        obj176 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        return;
                    case 177:
                        obj177 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                        return;
                    case 178:
                        obj178 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        return;
                    case 179:
                        obj179 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 180:
                        obj180 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 181:
                        obj181 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Shapes.Ellipse>(target);
                        return;
                    case 182:
                        obj182 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 183:
                        obj183 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 184:
                        obj184 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        return;
                    case 185:
                        obj185 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 186:
                        obj186 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 187:
                        obj187 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Shapes.Ellipse>(target);
                        return;
                    case 188:
                        obj188 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 189:
                        obj189 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 190:
                        obj190 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 191:
                        obj191 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                        return;
                    case 192:
                        obj192 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 193:
                        obj193 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 194:
                        obj194 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 195:
                        obj195 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 196:
                        obj196 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 197:
                        obj197 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 198:
                        obj198 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 199:
                        obj199 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 200:
                        obj200 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 201:
                        obj201 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 202:
                        obj202 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 203:
                        obj203 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 204:
                        obj204 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 205:
                        obj205 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 206:
                        obj206 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 208:
                        obj208 = global::WinRT.CastExtensions.As<TranslatePickerPanel>(target);
                        return;
                    case 209:
                        obj209 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 210:
                        obj210 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 211:
                        obj211 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 212:
                        obj212 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 213:
                        obj213 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 214:
                        obj214 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        return;
                    case 215:
                        obj215 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 216:
                        obj216 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 217:
                        obj217 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 218:
                        obj218 = global::WinRT.CastExtensions.As<global::Cortex.App.Modes.ModesPickerPanel>(target);
                        return;
                    case 219:
                        obj219 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 220:
                        obj220 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 221:
                        obj221 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        return;
                    case 222:
                        obj222 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.RebrandOrb>(target);
                        return;
                    default:
                        return;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }

            public void Initialize()
            {
                if (!initialized)
                {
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
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    dataRoot = global::WinRT.CastExtensions.As<global::Cortex.App.Call.CallView>(newDataRoot);
                    return true;
                }
                return false;
            }

            public void Activated(object obj, global::Microsoft.UI.Xaml.WindowActivatedEventArgs data)
            {
                Initialize();
            }

            public void Loading(global::Microsoft.UI.Xaml.FrameworkElement src, object data)
            {
                Initialize();
            }

            private bool TryGet_ViewModel_SoundHeld(out bool val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.SoundHeld;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_ViewModel(out global::Cortex.App.ViewModels.CallViewModel val)
            {
                global::Cortex.App.Call.CallView view;
                if (TryGet_(out view) && view != null)
                {
                    val = view.ViewModel;
                    return true;
                }
                val = null;
                return false;
            }

            private bool TryGet_(out global::Cortex.App.Call.CallView val)
            {
                val = dataRoot;
                return true;
            }

            private bool TryGet_ViewModel_IsOutputMuted(out bool val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.IsOutputMuted;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_ViewModel_IsMuted(out bool val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.IsMuted;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_ViewModel_PhotoAvailable(out bool val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.PhotoAvailable;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_ViewModel_IsComposing(out bool val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.IsComposing;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_ViewModel_Draft(out string val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.Draft;
                    return true;
                }
                val = null;
                return false;
            }

            private bool TryGet_ViewModel_StatusIsError(out bool val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.StatusIsError;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_ViewModel_StatusLineState(out global::Cortex.App.ViewModels.CallLineState val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.StatusLineState;
                    return true;
                }
                val = default;
                return false;
            }

            private bool TryGet_ViewModel_CanInterrupt(out bool val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.CanInterrupt;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_ViewModel_NotesRecording(out bool val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.NotesRecording;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_ViewModel_NotesIcon(out global::Cortex.App.Island.MeetingStatusIcon? val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.NotesIcon;
                    return true;
                }
                val = default;
                return false;
            }

            private bool TryGet_ViewModel_NotesWhere(out global::Cortex.App.Island.MeetingRunsOn? val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.NotesWhere;
                    return true;
                }
                val = default;
                return false;
            }

            private bool TryGet_ViewModel_CapturePaused(out bool val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.CapturePaused;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_ViewModel_CodingModeTurningOff(out bool val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.CodingModeTurningOff;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_ViewModel_DesktopModeTurningOff(out bool val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.DesktopModeTurningOff;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_ViewModel_NotesModeOn(out bool val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.NotesModeOn;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_ViewModel_CallStartedAt(out global::System.DateTimeOffset? val)
            {
                global::Cortex.App.ViewModels.CallViewModel viewModel;
                if (TryGet_ViewModel(out viewModel) && viewModel != null)
                {
                    val = viewModel.CallStartedAt;
                    return true;
                }
                val = default;
                return false;
            }

            private void Invoke_Cortex_App_Call_CallView_M_HeldOpacity_644819079(int phase)
            {
                bool soundHeld;
                if (!TryGet_ViewModel_SoundHeld(out soundHeld))
                {
                    return;
                }
                double opacity = global::Cortex.App.Call.CallView.HeldOpacity(soundHeld);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Opacity(obj103, opacity);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_SideInk_174465525(int phase)
            {
                bool isOutputMuted;
                if (!TryGet_ViewModel_IsOutputMuted(out isOutputMuted))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush ink = global::Cortex.App.Call.CallView.SideInk(isOutputMuted);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj104, ink, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_SoundGlyph_174465525(int phase)
            {
                bool isOutputMuted;
                if (!TryGet_ViewModel_IsOutputMuted(out isOutputMuted))
                {
                    return;
                }
                string glyph = global::Cortex.App.Call.CallView.SoundGlyph(isOutputMuted);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj104, glyph, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_SideInk_728656200(int phase)
            {
                bool isMuted;
                if (!TryGet_ViewModel_IsMuted(out isMuted))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush ink = global::Cortex.App.Call.CallView.SideInk(isMuted);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj106, ink, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_MicGlyph_728656200(int phase)
            {
                bool isMuted;
                if (!TryGet_ViewModel_IsMuted(out isMuted))
                {
                    return;
                }
                string glyph = global::Cortex.App.Call.CallView.MicGlyph(isMuted);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj106, glyph, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_PhotoTip_1558369134(int phase)
            {
                bool photoAvailable;
                if (!TryGet_ViewModel_PhotoAvailable(out photoAvailable))
                {
                    return;
                }
                string tip = global::Cortex.App.Call.CallView.PhotoTip(photoAvailable);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj115, tip, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_HelpText(obj115, tip, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_KeyboardGlyph_762219536(int phase)
            {
                bool isComposing;
                if (!TryGet_ViewModel_IsComposing(out isComposing))
                {
                    return;
                }
                string glyph = global::Cortex.App.Call.CallView.KeyboardGlyph(isComposing);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj119, glyph, null);
                }
            }

            private void Invoke_Cortex_App_Shared_Show_M_IfEmpty_3121673796(int phase)
            {
                string draft;
                if (!TryGet_ViewModel_Draft(out draft))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility visibility = global::Cortex.App.Shared.Show.IfEmpty(draft);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj120, visibility);
                }
            }

            private void Invoke_Cortex_App_Shared_Show_M_IfNot_270420951(int phase)
            {
                bool statusIsError;
                if (!TryGet_ViewModel_StatusIsError(out statusIsError))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility visibility = global::Cortex.App.Shared.Show.IfNot(statusIsError);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj128, visibility);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_IfPlaying_2596648246(int phase)
            {
                global::Cortex.App.ViewModels.CallLineState lineState;
                if (!TryGet_ViewModel_StatusLineState(out lineState))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility visibility = global::Cortex.App.Call.CallView.IfPlaying(lineState);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj132, visibility);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_OrbAccessibility_2088322524(int phase)
            {
                bool canInterrupt;
                if (!TryGet_ViewModel_CanInterrupt(out canInterrupt))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Automation.Peers.AccessibilityView accessibility = global::Cortex.App.Call.CallView.OrbAccessibility(canInterrupt);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_AccessibilityView(obj170, accessibility);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_NotesDotStroke_75647431(int phase)
            {
                bool notesRecording;
                if (!TryGet_ViewModel_NotesRecording(out notesRecording))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush stroke = global::Cortex.App.Call.CallView.NotesDotStroke(notesRecording);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Shapes_Shape_Stroke(obj181, stroke, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj182, stroke, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_NotesDotFill_75647431(int phase)
            {
                bool notesRecording;
                if (!TryGet_ViewModel_NotesRecording(out notesRecording))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush fill = global::Cortex.App.Call.CallView.NotesDotFill(notesRecording);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Shapes_Shape_Fill(obj181, fill, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_IfNoNotesIcon_2205018689(int phase)
            {
                global::Cortex.App.Island.MeetingStatusIcon? notesIcon;
                if (!TryGet_ViewModel_NotesIcon(out notesIcon))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility visibility = global::Cortex.App.Call.CallView.IfNoNotesIcon(notesIcon);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj181, visibility);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_NotesGlyph_2205018689(int phase)
            {
                global::Cortex.App.Island.MeetingStatusIcon? notesIcon;
                if (!TryGet_ViewModel_NotesIcon(out notesIcon))
                {
                    return;
                }
                string glyph = global::Cortex.App.Call.CallView.NotesGlyph(notesIcon);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj182, glyph, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_IfNotesIcon_2205018689(int phase)
            {
                global::Cortex.App.Island.MeetingStatusIcon? notesIcon;
                if (!TryGet_ViewModel_NotesIcon(out notesIcon))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility visibility = global::Cortex.App.Call.CallView.IfNotesIcon(notesIcon);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj182, visibility);
                }
            }
        }
    }
}

#pragma warning restore 1591
