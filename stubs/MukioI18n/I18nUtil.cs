// Stand-in for the MukioI18n library (not served by any registry): helpers for translatable texts.
namespace MukioI18n
{
    public static class I18nUtil
    {
    }
}
