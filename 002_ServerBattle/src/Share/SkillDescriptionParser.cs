using System.Text.RegularExpressions;

namespace Share
{
    /// <summary>
    /// The shown description of a skill: its Description text with every "{Column}" replaced by
    /// that column of the skill's row (values that grow per level use "Column" plus
    /// "ColumnGrow" times the levels above 1).
    /// </summary>
    public static class SkillDescriptionParser
    {
        public static string GetDescription(SkillInfo info)
        {
            if (info == null || string.IsNullOrEmpty(info.Description))
                return string.Empty;
            DataProperty.Data data = info.Info;
            if (data == null)
                return info.Description;
            int level = info.Level < 1 ? 1 : info.Level;
            return Regex.Replace(info.Description, @"\{(\w+)\}", m =>
            {
                string column = m.Groups[1].Value;
                float value = data.GetFloat(column) + data.GetFloat(column + "Grow") * (level - 1);
                return value.ToString("0.##");
            });
        }
    }
}
