/// <summary>
/// Three priority levels, Low to High; as an enum their values run 0 to 2.
/// </summary>
public enum MessagePriority {
	Low,
	Normal,
	High
}
