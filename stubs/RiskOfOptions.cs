// Stand-in for Risk of Options: a menu that keeps its options' entries.
using System.Collections.Generic;
using BepInEx.Configuration;
using RiskOfOptions.OptionConfigs;
using RiskOfOptions.Options;

namespace RiskOfOptions {
    public static class ModSettingsManager {
        public static readonly List<BaseOption> options = new List<BaseOption>();
        public static void AddOption(BaseOption option) => options.Add(option);
    }
}

namespace RiskOfOptions.OptionConfigs {
    public class StepSliderConfig { public float min, max, increment; }
}

namespace RiskOfOptions.Options {
    public abstract class BaseOption { public object entry; }

    public class CheckBoxOption : BaseOption {
        public CheckBoxOption(ConfigEntry<bool> entry) => this.entry = entry;
    }

    public class StepSliderOption : BaseOption {
        /// <summary>
        /// The slider config is dropped here, while Risk of Options uses its min, max and increment
        /// to build the slider.
        /// </summary>
        public StepSliderOption(ConfigEntry<float> entry, StepSliderConfig config) => this.entry = entry;
    }

    public class KeyBindOption : BaseOption {
        public KeyBindOption(ConfigEntry<KeyboardShortcut> entry) => this.entry = entry;
    }
}
