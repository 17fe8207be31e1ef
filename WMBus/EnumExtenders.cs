/*
 * Reads text attached to enum members through attributes: a description, its translation, a
 * measure label and the measure's translation. Each extension method looks up the field named by
 * the value's ToString and returns the first matching attribute's string. When no field or
 * attribute is found, the two translate methods fall back to their untranslated counterparts,
 * which fall back to the plain ToString name.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace WMBus
{
    //атрибуты расширений enum
    public class DescTranslate : System.Attribute
    {
        public DescTranslate(string descriptionru) { Descriptionru = descriptionru; }
        public string Descriptionru { get; private set; }
    }
    /// <summary>
    /// Carries a measure label for an enum member, read by ToStringXMeasure; DescTranslate and
    /// DescMeasureTranslate hold translated texts the same way.
    /// </summary>
    public class DescMeasure : System.Attribute
    {
        public DescMeasure(string descriptionmeasure) { DescriptionMeasure = descriptionmeasure; }
        public string DescriptionMeasure { get; private set; }
    }
    public class DescMeasureTranslate : System.Attribute
    {
        public DescMeasureTranslate(string descriptionmeasureru) { DescriptionMeasureRu = descriptionmeasureru; }
        public string DescriptionMeasureRu { get; private set; }
    }

    //extention method для работы с enum таким образом:
    //description_string = enumal_instance.ToStringX()
    //стандартный метод ToString вернёт value_string
    //то же самое для перевода ToStringXTranslate
    public static class EnumExtenders
    {
        //получить строку из Description аттрибута enum
        public static string ToStringX(this System.Enum enumerate)
        {
            // A field is found only when ToString yields a single member name: a combined [Flags]
            // value such as 0x3 of NS gives "ERROR_TDC, SVS_ALARM", and an undefined value gives
            // its number, so fi is null and that string is returned unchanged.
            FieldInfo fi = enumerate.GetType().GetField(enumerate.ToString());

            if (fi == null) return enumerate.ToString();

            DescriptionAttribute[] attributes =
                (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length == 0) return enumerate.ToString();

            // Only the first Description attribute is used.
            return attributes[0].Description;
        }

        //получить строку из DescTranslate аттрибута enum
        public static string ToStringXTranslate(this System.Enum enumerate)
        {
            FieldInfo fi = enumerate.GetType().GetField(enumerate.ToString());

            // A missing translation is not an error: the lookup goes DescTranslate, then
            // Description, then the member name.
            if (fi == null) return ToStringX(enumerate);

            DescTranslate[] attributes =
                (DescTranslate[])fi.GetCustomAttributes(typeof(DescTranslate), false);

            if (attributes.Length == 0) return ToStringX(enumerate);

            return attributes[0].Descriptionru;
        }

        //получить строку из DescMeasure аттрибута enum
        public static string ToStringXMeasure(this System.Enum enumerate)
        {
            FieldInfo fi = enumerate.GetType().GetField(enumerate.ToString());

            if (fi == null) return enumerate.ToString();

            DescMeasure[] attributes =
                (DescMeasure[])fi.GetCustomAttributes(typeof(DescMeasure), false);

            if (attributes.Length == 0) return enumerate.ToString();

            return attributes[0].DescriptionMeasure;
        }

        //получить строку из DescMeasureTranslate аттрибута enum
        public static string ToStringXMeasureTranslate(this System.Enum enumerate)
        {
            FieldInfo fi = enumerate.GetType().GetField(enumerate.ToString());

            // Units use the same chain: DescMeasureTranslate, then DescMeasure, then the member
            // name; the plain Description is never read here.
            if (fi == null) return ToStringXMeasure(enumerate);

            DescMeasureTranslate[] attributes =
                (DescMeasureTranslate[])fi.GetCustomAttributes(typeof(DescMeasureTranslate), false);

            if (attributes.Length == 0) return ToStringXMeasure(enumerate);

            return attributes[0].DescriptionMeasureRu;
        }

    }

}
