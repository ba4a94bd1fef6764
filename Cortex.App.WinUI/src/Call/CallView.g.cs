#pragma warning disable 1591

using WinRT;

namespace Cortex.App.Call
{
    /// <summary>
    /// CallView
    /// </summary>
    public sealed partial class CallView : global::Microsoft.UI.Xaml.Controls.UserControl, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            switch(connectionId)
            {
            case 54:
                {
                    Microsoft.UI.Xaml.UIElement element54 = (Microsoft.UI.Xaml.UIElement)(target.As<Microsoft.UI.Xaml.Controls.Grid>());
                    element54.PointerEntered += this.OnRowEntered;
                    element54.PointerExited += this.OnRowExited;
                }
                break;
            case 61:
                {
                    Microsoft.UI.Xaml.UIElement element61 = (Microsoft.UI.Xaml.UIElement)(target.As<Microsoft.UI.Xaml.Controls.Grid>());
                    element61.PointerEntered += this.OnRowEntered;
                    element61.PointerExited += this.OnRowExited;
                }
                break;
            case 68:
                {
                    Microsoft.UI.Xaml.UIElement element68 = (Microsoft.UI.Xaml.UIElement)(target.As<Microsoft.UI.Xaml.Controls.Grid>());
                    element68.PointerEntered += this.OnRowEntered;
                    element68.PointerExited += this.OnRowExited;
                }
                break;
            case 81:
                {
                    Microsoft.UI.Xaml.UIElement element81 = (Microsoft.UI.Xaml.UIElement)(target.As<Microsoft.UI.Xaml.Controls.Grid>());
                    element81.PointerEntered += this.OnRowEntered;
                    element81.PointerExited += this.OnRowExited;
                }
                break;
            case 93:
                this.Root = target.As<Microsoft.UI.Xaml.Controls.Grid>();
                break;
            case 94:
                this.Artwork = target.As<global::Cortex.App.Theme.RebrandTexture>();
                break;
            case 95:
                this.RebrandStage = target.As<Microsoft.UI.Xaml.Controls.Grid>();
                break;
            case 96:
                this.Header = target.As<Microsoft.UI.Xaml.Controls.StackPanel>();
                break;
            case 97:
                this.Panel = target.As<Microsoft.UI.Xaml.Controls.Border>();
                break;
            case 98:
                this.Sides = target.As<Microsoft.UI.Xaml.Controls.StackPanel>();
                break;
            case 99:
                this.EndPill = target.As<Microsoft.UI.Xaml.Controls.Button>();
                break;
            case 102:
                {
                    this.DevicesButton = target.As<global::Cortex.App.Call.CallToggleButton>();
                    ((Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.DevicesButton).Click += this.OnDevicesMenu;
                }
                break;
            case 107:
                {
                    this.PanelContent = target.As<Microsoft.UI.Xaml.Controls.Grid>();
                    ((Microsoft.UI.Xaml.UIElement)this.PanelContent).PointerEntered += this.OnPanelEntered;
                    ((Microsoft.UI.Xaml.UIElement)this.PanelContent).PointerExited += this.OnPanelExited;
                }
                break;
            case 108:
                this.TranscriptArea = target.As<Microsoft.UI.Xaml.Controls.Grid>();
                break;
            case 109:
                this.CopyTranscriptButton = target.As<global::Cortex.App.Call.CallCopyButton>();
                break;
            case 110:
                this.StatusRow = target.As<Microsoft.UI.Xaml.Controls.Grid>();
                break;
            case 111:
                this.Cards = target.As<Microsoft.UI.Xaml.Controls.ScrollViewer>();
                break;
            case 112:
                this.CardsFade = target.As<global::Cortex.App.Call.CallFade>();
                break;
            case 113:
                this.ComposerBox = target.As<Microsoft.UI.Xaml.Controls.Border>();
                break;
            case 115:
                ((Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)(target.As<Microsoft.UI.Xaml.Controls.Button>())).Click += this.OnPhotoClick;
                break;
            case 118:
                ((Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)(target.As<Microsoft.UI.Xaml.Controls.Button>())).Click += this.OnSendClick;
                break;
            case 121:
                {
                    this.Composer = target.As<Microsoft.UI.Xaml.Controls.TextBox>();
                    ((Microsoft.UI.Xaml.UIElement)this.Composer).KeyDown += this.OnComposerKeyDown;
                }
                break;
            case 122:
                this.CardStack = target.As<Microsoft.UI.Xaml.Controls.StackPanel>();
                break;
            case 126:
                this.Pinned = target.As<Microsoft.UI.Xaml.Controls.ContentControl>();
                break;
            case 130:
                this.StatusLine = target.As<Microsoft.UI.Xaml.Controls.Grid>();
                break;
            case 131:
                this.StatusText = target.As<Microsoft.UI.Xaml.Controls.TextBlock>();
                break;
            case 134:
                this.OfflineConfirm = target.As<Microsoft.UI.Xaml.Controls.Button>();
                break;
            case 135:
                this.OfflineCancel = target.As<Microsoft.UI.Xaml.Controls.Button>();
                break;
            case 138:
                this.WorkOfflineLink = target.As<Microsoft.UI.Xaml.Documents.Hyperlink>();
                this.WorkOfflineLink.Click += this.OnWorkOfflineLink;
                break;
            case 140:
                this.RetryLink = target.As<Microsoft.UI.Xaml.Documents.Hyperlink>();
                this.RetryLink.Click += this.OnRetryLink;
                break;
            case 142:
                this.ModelDownloadLink = target.As<Microsoft.UI.Xaml.Documents.Hyperlink>();
                this.ModelDownloadLink.Click += this.OnModelDownloadLink;
                break;
            case 144:
                this.SpeechServerRestartLink = target.As<Microsoft.UI.Xaml.Documents.Hyperlink>();
                this.SpeechServerRestartLink.Click += this.OnSpeechServerRestartLink;
                break;
            case 146:
                this.VoiceRuntimeLink = target.As<Microsoft.UI.Xaml.Documents.Hyperlink>();
                this.VoiceRuntimeLink.Click += this.OnVoiceRuntimeLink;
                break;
            case 152:
                this.TranscriptScroll = target.As<Microsoft.UI.Xaml.Controls.ScrollViewer>();
                break;
            case 153:
                this.TranscriptFade = target.As<global::Cortex.App.Call.CallFade>();
                break;
            case 154:
                {
                    this.CatchUpChip = target.As<Microsoft.UI.Xaml.Controls.Button>();
                    ((Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.CatchUpChip).Click += this.OnCatchUpClick;
                }
                break;
            case 156:
                this.TranscriptStack = target.As<Microsoft.UI.Xaml.Controls.StackPanel>();
                break;
            case 158:
                this.TranscriptRows = target.As<Microsoft.UI.Xaml.Controls.ItemsControl>();
                break;
            case 162:
                this.NoticeLine = target.As<Microsoft.UI.Xaml.Controls.TextBlock>();
                break;
            case 163:
                ((Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)(target.As<Microsoft.UI.Xaml.Controls.Button>())).Click += this.OnSwitchMic;
                break;
            case 166:
                this.NotesAbove = target.As<Microsoft.UI.Xaml.Controls.ScrollViewer>();
                break;
            case 167:
                this.TopCard = target.As<Microsoft.UI.Xaml.Controls.Border>();
                break;
            case 168:
                this.TranslateCaptions = target.As<global::Cortex.App.Call.TranslateCaptionsPanel>();
                break;
            case 170:
                {
                    this.OrbButton = target.As<Microsoft.UI.Xaml.Controls.Button>();
                    ((Microsoft.UI.Xaml.UIElement)this.OrbButton).PointerEntered += this.OnOrbEntered;
                    ((Microsoft.UI.Xaml.UIElement)this.OrbButton).PointerExited += this.OnOrbExited;
                    ((Microsoft.UI.Xaml.UIElement)this.OrbButton).PointerCaptureLost += this.OnOrbExited;
                }
                break;
            case 171:
                this.CallLine = target.As<Microsoft.UI.Xaml.Controls.StackPanel>();
                break;
            case 172:
                this.ModesPickerPopup = target.As<Microsoft.UI.Xaml.Controls.Primitives.Popup>();
                break;
            case 173:
                this.TalkPill = target.As<Microsoft.UI.Xaml.Controls.Border>();
                break;
            case 174:
                this.TranslatePill = target.As<Microsoft.UI.Xaml.Controls.Border>();
                break;
            case 175:
                this.DesktopPill = target.As<Microsoft.UI.Xaml.Controls.Border>();
                break;
            case 176:
                this.CodingPillStack = target.As<Microsoft.UI.Xaml.Controls.StackPanel>();
                break;
            case 177:
                this.DictationPill = target.As<Microsoft.UI.Xaml.Controls.Border>();
                break;
            case 178:
                this.NotesPillStack = target.As<Microsoft.UI.Xaml.Controls.StackPanel>();
                break;
            case 183:
                this.NotesStatusText = target.As<Microsoft.UI.Xaml.Controls.TextBlock>();
                break;
            case 184:
                this.NotesRunsOn = target.As<Microsoft.UI.Xaml.Controls.StackPanel>();
                break;
            case 188:
                this.CaptureTitle = target.As<Microsoft.UI.Xaml.Controls.TextBlock>();
                break;
            case 193:
                ((Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)(target.As<Microsoft.UI.Xaml.Controls.Button>())).Click += this.OnModesClick;
                break;
            case 199:
                ((Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)(target.As<Microsoft.UI.Xaml.Controls.Button>())).Click += this.OnModesClick;
                break;
            case 202:
                this.DesktopTitle = target.As<Microsoft.UI.Xaml.Controls.TextBlock>();
                break;
            case 207:
                this.TranslatePickerPopup = target.As<Microsoft.UI.Xaml.Controls.Primitives.Popup>();
                break;
            case 208:
                this.TranslatePickerPanel = target.As<global::Cortex.App.Call.TranslatePickerPanel>();
                break;
            case 209:
                {
                    this.TranslateNameOpener = target.As<Microsoft.UI.Xaml.Controls.Button>();
                    ((Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.TranslateNameOpener).Click += this.OnTranslateNameClick;
                }
                break;
            case 210:
                {
                    this.TranslatePickerOpener = target.As<Microsoft.UI.Xaml.Controls.Button>();
                    ((Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.TranslatePickerOpener).Click += this.OnTranslatePickerClick;
                }
                break;
            case 213:
                this.TranslateTitle = target.As<Microsoft.UI.Xaml.Controls.TextBlock>();
                break;
            case 214:
                ((Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)(target.As<Microsoft.UI.Xaml.Controls.Button>())).Click += this.OnModesClick;
                break;
            case 218:
                this.ModesPickerPanel = target.As<global::Cortex.App.Modes.ModesPickerPanel>();
                break;
            case 221:
                this.Clock = target.As<Microsoft.UI.Xaml.Controls.TextBlock>();
                break;
            case 222:
                this.Orb = target.As<global::Cortex.App.Theme.RebrandOrb>();
                break;
            }
            this._contentLoaded = true;
        }
    }
}


#pragma warning restore 1591
