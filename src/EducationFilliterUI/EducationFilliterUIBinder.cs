/*
 * BindAll registers no package-item extensions, so calling it changes nothing.
 */
namespace EducationFilliterUI
{
	public class EducationFilliterUIBinder
	{
		public EducationFilliterUIBinder()
		{
		}

		public static void BindAll()
		{
		}
	}
}
