using AndroidHost;

namespace EvveDor.Mobile.Tests
{
    /// <summary>The steps the job tests share.</summary>
    static class PhoneSteps
    {
        /// <summary>Signs in with a username and password from the sign-in screen; the screen after "Login" (past the first sign-in's tutorial unless told to stop there).</summary>
        public static string SignIn(Phone phone, string user = "manager", string password = "Passw0rd!", bool skipTutorial = true)
        {
            phone.Do("tap usernameLogin");
            phone.Do("type username " + user);
            phone.Do("type password " + password);
            var screen = phone.Do("tap loginBtn");
            // Skip is tapped only when the tutorial is the screen shown after Login. Otherwise the
            // Login result is returned unchanged.
            return skipTutorial && screen.Contains("== TutorialActivity") ? phone.Do("tap tutorialSkip") : screen;
        }
    }
}
