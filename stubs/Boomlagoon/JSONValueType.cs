// Stand-in for Boomlagoon JSON's JSONValueType, written for this project.
namespace Boomlagoon.JSON
{
	public enum JSONValueType
	{
		String,
		Number,
		Object,
		Array,
		Boolean,
		Null
	}
}
