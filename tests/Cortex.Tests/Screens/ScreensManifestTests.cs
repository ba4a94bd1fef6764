/*
 * Plans the screenshots one platform takes from a JSON manifest and reports the entries it
 * refuses. For Windows with studio on, the mac-only entry and the one marked studio false are left
 * out. A missing theme becomes "light" and a missing interact becomes false. A repeated id and an
 * entry without a page go to the problems, in manifest order, each not Ok. A page string
 * "search:weather" splits into a page name and an argument, and the file name is the id with
 * ".png".
 */
using Cortex.Core.Screens;

namespace Cortex.Tests.Screens;

/// <summary>The screens manifest: which shots a platform takes, and the entries it refuses.</summary>
public sealed class ScreensManifestTests
{
    [Fact]
    public void A_platform_takes_its_own_shots_and_a_repeated_or_pageless_entry_is_a_problem()
    {
        const string json = """
            {"shots": [
              {"id": "home", "page": "home", "theme": "dark", "interact": true},
              {"id": "mac-only", "page": "home", "platforms": ["mac"]},
              {"id": "narrow", "page": "home", "studio": false},
              {"id": "search", "page": "search:weather", "height": 2400},
              {"id": "home", "page": "recent", "theme": "dark"},
              {"id": "blank"}
            ]}
            """;

        var plan = ScreensManifest.Plan(json, "windows", studio: true);

        Assert.Equal(
            [new ScreenShot("home", "home", "dark", true), new ScreenShot("search", "search:weather", "light", false, 2400)],
            plan.Shots);
        Assert.Equal(["home", "blank"], plan.Problems.Select(problem => problem.Id));
        Assert.All(plan.Problems, problem => Assert.False(problem.Ok));
        Assert.Equal(new ScreenPage("search", "weather"), ScreenPage.Parse(plan.Shots[1].Page));
        Assert.Equal("search.png", plan.Shots[1].FileName);
    }
}
