/// <summary>
/// FadeIn is 0 and FadeOut 1, by declaration order.
/// </summary>
public enum FadeDirection {
	FadeIn,
	FadeOut
}
