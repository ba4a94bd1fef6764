/*
 * Builds the sign-in form in code and keeps it in step with a SignInViewModel both ways. Typing
 * copies the email and password into the view model, and Enter or the button runs its sign-in
 * command. The view model's PropertyChanged pushes password resets and error changes back onto the
 * form. The view keeps no sign-in state of its own: the error block is refreshed from Error and
 * HasError by ReflectError.
 */
using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Shell;

/// <summary>The sign-in door the shell lays over its pages while no one is signed in.</summary>
public sealed class SignInView : UserControl
{
    /// <summary>
    /// Starts collapsed. ReflectError later shows or hides it from HasError, not from whether the
    /// text is empty.
    /// </summary>
    private readonly TextBlock error = new()
    {
        TextWrapping = TextWrapping.Wrap,
        HorizontalAlignment = HorizontalAlignment.Center,
        Visibility = Visibility.Collapsed,
    };

    public SignInView(SignInViewModel viewModel)
    {
        ViewModel = viewModel;
        // The email box starts from the view model's current Email, so an address already held
        // there shows at once. The password box always starts blank.
        var email = new TextBox { Header = "Email", Text = viewModel.Email, InputScope = EmailScope() };
        email.TextChanged += (_, _) => viewModel.Email = email.Text;
        var password = new PasswordBox { Header = "Password" };
        password.PasswordChanged += (_, _) => viewModel.Password = password.Password;
        // Enter in the password box signs in, as the button does.
        password.KeyDown += (_, e) =>
        {
            // Checking CanExecute first keeps Enter from signing in while the button would be
            // disabled. Handled is set only when the command ran, so other Enter presses pass on.
            if (e.Key == global::Windows.System.VirtualKey.Enter && viewModel.SignInCommand.CanExecute(null))
            {
                viewModel.SignInCommand.Execute(null);
                e.Handled = true;
            }
        };
        // The view model empties the password once signed in; the box follows.
        viewModel.PropertyChanged += (_, e) =>
        {
            // The inequality test avoids writing the same value back into the box, which would
            // raise PasswordChanged and copy it straight back to the view model.
            if (e.PropertyName is nameof(SignInViewModel.Password) && password.Password != viewModel.Password)
            {
                password.Password = viewModel.Password;
            }
            if (e.PropertyName is nameof(SignInViewModel.Error))
            {
                ReflectError();
            }
        };
        // When the theme brush key is missing or is not a Brush, the background falls back to
        // white, so the grid always paints a background over the pages beneath.
        Content = new Grid
        {
            Background = Application.Current.Resources.TryGetValue("ApplicationPageBackgroundThemeBrush", out var page) && page is Brush opaque
                ? opaque
                : new SolidColorBrush(Microsoft.UI.Colors.White),
            Children =
            {
                new StackPanel
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Width = 320,
                    Spacing = 8,
                    Children =
                    {
                        new TextBlock { Text = "Welcome to Cortex", FontSize = 28, HorizontalAlignment = HorizontalAlignment.Center },
                        new TextBlock { Text = "Sign in to continue.", HorizontalAlignment = HorizontalAlignment.Center },
                        email,
                        password,
                        new Button
                        {
                            Content = "Sign in",
                            Command = viewModel.SignInCommand,
                            HorizontalAlignment = HorizontalAlignment.Stretch,
                        },
                        error,
                    },
                },
            },
        };
        // Run once after building, so an error already set on the view model shows before any
        // change event arrives.
        ReflectError();
    }

    public SignInViewModel ViewModel { get; }

    private void ReflectError()
    {
        error.Text = ViewModel.Error;
        error.Visibility = ViewModel.HasError ? Visibility.Visible : Visibility.Collapsed;
    }

    private static InputScope EmailScope() =>
        new() { Names = { new InputScopeName(InputScopeNameValue.EmailSmtpAddress) } };
}
