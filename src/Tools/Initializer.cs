/*
 * Starts the localizer and then, one flag at a time, the optional content managers, all of which
 * are off by default. The localizer is always initialised first. The creature, effect, location,
 * material and skill managers follow in that fixed order.
 */
using Jotunn.Entities;
using Belriro.Common.Managers;
using Belriro.Common.Managers.Creature;
using Belriro.Common.Managers.Location;
using Belriro.Common.Managers.LocalizationManager;
using Belriro.Common.Managers.PieceManager;
using Belriro.Common.Managers.Skill;
using Belriro.Common.Managers.StatusEffects;

namespace Belriro.Common.Tools
{
    internal static class Initializer
    {
        /// <summary>
        /// Initializes the localizer and the enabled managers.
        /// </summary>
        /// <param name="localization"></param>
        /// <param name="enableCreatureManager"></param>
        /// <param name="enableItemManager"></param>
        /// <param name="enableLocationManager"></param>
        /// <param name="enableMaterialReplacer"></param>
        /// <param name="enablePieceManager"></param>
        /// <param name="enableSkillManager"></param>
        /// <param name="enableEffectManager"></param>
        public static void LoadManagers(CustomLocalization localization, bool enableCreatureManager = false, bool enableItemManager = false, bool enableLocationManager = false, bool enableMaterialReplacer = false, bool enablePieceManager = false, bool enableSkillManager = false, bool enableEffectManager = false)
        {
            // Runs whatever flags are passed, so a call with only localization sets up
            // translations alone.
            Localizer.Init(localization);
            // The creature flag drives PrefabManager.Init.
            if (enableCreatureManager)
                PrefabManager.Init(); 
            if (enableEffectManager)
                EffectManager.Init();
            if (enableLocationManager)
                Managers.Location.Location.Init();
            if (enableMaterialReplacer)
                MaterialReplacer.Init();
            if (enableSkillManager)
                Skill.Init();
        }
    }
}
