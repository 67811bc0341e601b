/*
 * BindAll registers no package-item extensions, so calling it changes nothing.
 */
namespace EducationMainFilliterUI
{
	public class EducationMainFilliterUIBinder
	{
		public EducationMainFilliterUIBinder()
		{
		}

		public static void BindAll()
		{
		}
	}
}
