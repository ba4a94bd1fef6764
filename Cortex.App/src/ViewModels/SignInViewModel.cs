using Cortex.App.Shared;
using Cortex.Core.Auth;

namespace Cortex.App.ViewModels;

/// <summary>
/// The sign-in door the shell carries: an email and password handed to the outside identity service, and its
/// refusal shown. The door goes when the auth session reports someone signed in.
/// </summary>
public sealed class SignInViewModel : ObservableObject
{
    private readonly EmailPasswordAuth emailAuth;
    private readonly AuthSession auth;
    private string email = string.Empty;
    private string password = string.Empty;
    private string error = string.Empty;
    private bool isBusy;

    public SignInViewModel(EmailPasswordAuth emailAuth, AuthSession auth)
    {
        this.emailAuth = emailAuth;
        this.auth = auth;
        SignInCommand = new RelayCommand(() => _ = SignInAsync(), () => CanSignIn);
    }

    public string Email
    {
        get => email;
        set { if (Set(ref email, value ?? string.Empty)) SignInCommand.RaiseCanExecuteChanged(); }
    }

    public string Password
    {
        get => password;
        set { if (Set(ref password, value ?? string.Empty)) SignInCommand.RaiseCanExecuteChanged(); }
    }

    /// <summary>The service's refusal (or why it could not be reached); empty while there is none.</summary>
    public string Error
    {
        get => error;
        private set { if (Set(ref error, value)) Raise(nameof(HasError)); }
    }

    public bool HasError => error.Length > 0;

    /// <summary>True while a sign-in is on its way.</summary>
    public bool IsBusy
    {
        get => isBusy;
        private set { if (Set(ref isBusy, value)) SignInCommand.RaiseCanExecuteChanged(); }
    }

    /// <summary>An email and a password are filled in and no sign-in is on its way.</summary>
    public bool CanSignIn => !isBusy && email.Trim().Length > 0 && password.Length > 0;

    public RelayCommand SignInCommand { get; }

    /// <summary>Signs in with the email and password; a refusal is kept in <see cref="Error"/>, never thrown.</summary>
    public async Task SignInAsync()
    {
        if (!CanSignIn) return;
        IsBusy = true;
        Error = string.Empty;
        try
        {
            var tokens = await emailAuth.SignInAsync(email, password);
            await auth.CompleteSignInAsync(tokens);
            Password = string.Empty;
        }
        catch (Exception e) when (e is CognitoIdpException or HttpRequestException or TaskCanceledException)
        {
            Error = e is CognitoIdpException ? e.Message : "Couldn't reach the sign-in service.";
        }
        finally
        {
            IsBusy = false;
        }
    }
}
