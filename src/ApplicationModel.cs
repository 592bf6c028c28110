using UnityEngine;

/// <summary>
/// State shared by the menu and game scenes. Static, so it survives scene loads within one run
/// of the app; only Settings and RateApp are kept in PlayerPrefs.
/// </summary>
public static class ApplicationModel
{
    public static UserInfo UserInfo { get; set; }
    public static GameMode CurrentGameMode { get; set; }
    /// <summary>
    /// Seed of the daily run as the server gives it; null when it could not be fetched.
    /// </summary>
    public static string Seed { get; set; }

    /// <summary>
    /// Values typed into the menu's development fields, read by the game scene.
    /// </summary>
    public static class DevInput
    {
        public static string Room { get; set; }
        public static string Difficulty { get; set; }
        public static bool GenerateRandomLoot { get; set; }
        public static bool GenerateMoreRandomLoot { get; set; }
        public static bool IsTestBoss { get; set; }
    }

    /// <summary>
    /// Player settings. Volumes are mixer values in dB (0 = full, -80 = silent).
    /// </summary>
    public static class Settings
    {
        public enum ControlType { Direct, Relative }

        private const string MusicVolumeKey = "Settings.MusicVolume";
        private const string SfxVolumeKey = "Settings.SfxVolume";
        private const string ControlsKey = "Settings.Controls";
        private const string LanguageKey = "Settings.Language";
        private const string VibrateKey = "Settings.Vibrate";
        private const string GooglePlayKey = "Settings.GooglePlay";

        public const string DefaultLanguage = "en";

        public static float MusicVolume { get; private set; }
        public static float SfxVolume { get; private set; }
        public static ControlType Controls { get; private set; }
        public static string Language { get; private set; } = DefaultLanguage;
        /// <summary>1 = on, 0 = off.</summary>
        public static int Vibrate { get; private set; } = 1;
        /// <summary>
        /// Whether the player was signed in to Google Play when the settings were last saved.
        /// Login tries the social sign-in at start only while this is set.
        /// </summary>
        public static bool GooglePlay { get; private set; } = true;

        /// <summary>
        /// A key that was never saved reads as its default: full volume, direct controls,
        /// English, vibrate on, Google Play sign-in on.
        /// </summary>
        public static void Load()
        {
            MusicVolume = PlayerPrefs.GetFloat(MusicVolumeKey, 0f);
            SfxVolume = PlayerPrefs.GetFloat(SfxVolumeKey, 0f);
            Controls = PlayerPrefs.GetInt(ControlsKey, (int)ControlType.Direct) == (int)ControlType.Relative
                ? ControlType.Relative : ControlType.Direct;
            Language = PlayerPrefs.GetString(LanguageKey, DefaultLanguage);
            if (string.IsNullOrEmpty(Language))
            {
                Language = DefaultLanguage;
            }
            Vibrate = PlayerPrefs.GetInt(VibrateKey, 1);
            GooglePlay = PlayerPrefs.GetInt(GooglePlayKey, 1) == 1;
        }

        public static void Save(float musicVolume, float sfxVolume, ControlType controls, string languageId, int vibrate, bool googlePlay)
        {
            MusicVolume = musicVolume;
            SfxVolume = sfxVolume;
            Controls = controls;
            Language = string.IsNullOrEmpty(languageId) ? DefaultLanguage : languageId;
            Vibrate = vibrate;
            GooglePlay = googlePlay;

            PlayerPrefs.SetFloat(MusicVolumeKey, MusicVolume);
            PlayerPrefs.SetFloat(SfxVolumeKey, SfxVolume);
            PlayerPrefs.SetInt(ControlsKey, (int)Controls);
            PlayerPrefs.SetString(LanguageKey, Language);
            PlayerPrefs.SetInt(VibrateKey, Vibrate);
            PlayerPrefs.SetInt(GooglePlayKey, GooglePlay ? 1 : 0);
        }
    }

    /// <summary>
    /// Counts app opens and says when to ask for a rating: every AskEveryOpens-th open, until the
    /// player answered Yes or NeverAgain. AskLater starts the count again.
    /// </summary>
    public static class RateApp
    {
        public enum RateAppReaction { Yes, AskLater, NeverAgain }

        private const string OpenCountKey = "RateApp.OpenCount";
        private const string ReactionKey = "RateApp.Reaction";
        private const int NoReaction = -1;

        public static bool AppOpenend()
        {
            int reaction = PlayerPrefs.GetInt(ReactionKey, NoReaction);
            if (reaction == (int)RateAppReaction.Yes || reaction == (int)RateAppReaction.NeverAgain)
            {
                return false;
            }
            int opens = PlayerPrefs.GetInt(OpenCountKey, 0) + 1;
            PlayerPrefs.SetInt(OpenCountKey, opens);
            return opens % GeneralConfig.RateAppEveryOpens == 0;
        }

        public static void PopUpReaction(RateAppReaction reaction)
        {
            PlayerPrefs.SetInt(ReactionKey, (int)reaction);
            if (reaction == RateAppReaction.AskLater)
            {
                PlayerPrefs.SetInt(OpenCountKey, 0);
            }
        }

        public static void Reset()
        {
            PlayerPrefs.DeleteKey(OpenCountKey);
            PlayerPrefs.DeleteKey(ReactionKey);
        }
    }
}
