// Stand-in for the UniTile runtime's tile and template definitions, which UniTileTileset holds.
using System;

[Serializable]
public class UniTileTile { }

[Serializable]
public class UniTileTemplate { }
