/// <summary>
/// Values run 0 to 3 in declared order, SlowDevice to UltarDevice.
/// </summary>
public enum DeviceClass {
	SlowDevice,
	MediumDevice,
	FastDevice,
	UltarDevice
}
