/// <summary>
/// Tutorial kinds: none, three lock-opening tutorials and a pressing tutorial.
/// </summary>
public enum TutorialType {
	None,
	OpenElectroLock,
	OpenSimpleLock,
	OpenFingerprintLock,
	Pressing,
}
