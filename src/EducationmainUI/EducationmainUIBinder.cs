/*
 * BindAll registers no package-item extensions, so calling it changes nothing.
 */
namespace EducationmainUI
{
	public class EducationmainUIBinder
	{
		public EducationmainUIBinder()
		{
		}

		public static void BindAll()
		{
		}
	}
}
