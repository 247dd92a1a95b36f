// Stand-in for the RectTransform anchor/pivot extension snippet: the anchor presets the scripts use.
public enum AnchorPresets {
	MiddleLeft,
	MiddleRight,
}
