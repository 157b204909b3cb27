/// <summary>
/// Two values of the network state: NotAvailable is 0 and Available is 1.
/// </summary>
public enum NetworkState {
	NotAvailable,
	Available
}
