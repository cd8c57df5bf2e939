/// <summary>
/// A part of the unit upgrade panel that redraws itself when the selected unit or its data changes.
/// </summary>
public interface IUpgradeContentsPanel {
	void invalidate();
}
