/// <summary>
/// Names ten languages, with None and All placed before them.
/// </summary>
public enum Language
{
	None,
	All,
	English,
	Russian,
	Chinese,
	Latvian,
	Spanish,
	Japanese,
    Korean,
    Dutch,
    French,
    German
}
