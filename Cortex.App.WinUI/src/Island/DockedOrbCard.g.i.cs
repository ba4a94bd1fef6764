// The XAML compiler's .g.i.cs half for Island/DockedOrbCard.xaml: its named elements and InitializeComponent.
namespace Cortex.App.Island
{
    partial class DockedOrbCard : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        internal global::Microsoft.UI.Xaml.Controls.Grid Card;
        internal global::Cortex.App.Island.DockedOrbCardSurface Surface;
        internal global::Microsoft.UI.Xaml.Controls.Grid Words;
        internal global::Microsoft.UI.Xaml.Controls.Grid Row;
        internal global::Microsoft.UI.Xaml.Controls.Canvas Body;
        internal global::Microsoft.UI.Xaml.Controls.Border Footer;
        internal global::Microsoft.UI.Xaml.Controls.Grid FullCall;
        internal global::Microsoft.UI.Xaml.Controls.ContentPresenter CallHost;
        internal global::Microsoft.UI.Xaml.Controls.Border BackToIslandPlate;
        internal global::Microsoft.UI.Xaml.Controls.Button BackToIsland;
        internal global::Cortex.App.Island.IslandCallView IslandCall;
        internal global::Cortex.App.Island.MeetingParticipantsPane ParticipantsPane;
        internal global::Cortex.App.Island.TourClipPane ClipPane;
        internal global::Cortex.App.Island.DockedOrbMeetingView IslandMeeting;
        internal global::Microsoft.UI.Xaml.Controls.Button RowTilesButton;
        internal global::Microsoft.UI.Xaml.Controls.Button RowMoreButton;
        internal global::Microsoft.UI.Xaml.Controls.Button RowExpandButton;
        internal global::Microsoft.UI.Xaml.Controls.Button RowEndButton;
        internal global::Microsoft.UI.Xaml.Controls.Button RowFoldButton;
        internal global::Microsoft.UI.Xaml.Controls.Button RowMicButton;
        internal global::Microsoft.UI.Xaml.Controls.Button RowVoiceButton;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Island/DockedOrbCard.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}