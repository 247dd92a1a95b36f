// Stand-in for the RectTransform anchor/pivot extension snippet: the pivot presets the scripts use.
public enum PivotPresets {
	MiddleLeft,
	MiddleRight,
}
