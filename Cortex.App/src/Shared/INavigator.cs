namespace Cortex.App.Shared;

/// <summary>Opens a place in the shell: a page, a detail or a flow such as phone verification.</summary>
public interface INavigator
{
    void Open(NavTarget target);
}
