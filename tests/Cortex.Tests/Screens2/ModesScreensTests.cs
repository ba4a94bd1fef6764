using Cortex.App.Composition;
using Cortex.App.Modes;
using Cortex.App.Pages.Home;
using Cortex.App.Screens;
using Cortex.App.ViewModels;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.Privacy;

namespace Cortex.Tests.Screens2;

[Collection("Screens2")]
public sealed class ModesScreensTests
{
    [Fact]
    public void Home_states_pose_the_studio_hero_and_the_demo_quick_start_and_hiding_takes_them_down()
    {
        var session = new ScriptedCallSession();
        var shell = new ShellViewModel(new CallViewModel(session, new InlineContext()));
        Assert.Equal("this run has no Home", ModesScreens.Show("home-tiles", shell));

        var home = new HomeViewModel(new BriefingStore(new HttpClient()), new InMemoryUserSettings(), () => true, () => false,
            _ => { }, () => { }, () => false);
        shell.Home = home;
        var pages = new ShellPages(home);
        Assert.Equal("the Studio window is off (CORTEX_STUDIO_WINDOW=1)", ModesScreens.Show("studio-day", shell));
        Assert.StartsWith("demo mode can't start here", DemoFrontScreens.Show("ready", shell, pages));

        home.Studio = new StudioHeroViewModel(home, () => ModesEnvironment.None, TimeProvider.System, TimeZoneInfo.Utc);
        Assert.Null(ModesScreens.Show("studio-day", shell));
        Assert.Equal(StudioHeroSlide.Day, home.Studio.Current);
        Assert.Equal("this run has no offline nudge", ModesScreens.Show("home-offline", shell));

        Assert.Null(DemoFrontScreens.Show("ready", shell, pages));
        Assert.Equal((true, "Qwen3 1.7B"), (pages.PosedDemoShelf is not null, pages.PosedDemoOnThisPc!.Model));

        ModesScreens.Hide(shell);
        DemoFrontScreens.Hide();
        Assert.Equal(home.Studio.Slides[0], home.Studio.Current);
        Assert.Null(pages.PosedDemoOnThisPc);
    }

    [Fact]
    public void A_coding_environment_stands_in_for_the_modes_page_and_the_hosts_comes_back()
    {
        var session = new ScriptedCallSession();
        var shell = new ShellViewModel(new CallViewModel(session, new InlineContext()));
        Func<ModesEnvironment> host = () => ModesEnvironment.None;
        shell.ModesEnvironment = host;
        Assert.StartsWith("unknown modes-coding state", ModesCodingScreens.Show("nope", shell, session));

        Assert.Null(ModesCodingScreens.Show("online", shell, session));
        Assert.Equal(["Claude Code"], shell.ModesEnvironment().CodingAgentNames);

        ModesCodingScreens.Hide(shell);
        Assert.Same(host, shell.ModesEnvironment);
    }
}
