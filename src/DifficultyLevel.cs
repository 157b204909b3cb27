/// <summary>
/// Beginner is fixed at 0, so Amateur is 1 and Pro 2.
/// </summary>
public enum DifficultyLevel {
	Beginner = 0,
	Amateur,
	Pro
}
