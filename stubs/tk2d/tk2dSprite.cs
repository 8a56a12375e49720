// Stand-in for 2D Toolkit (tk2d): tk2dSprite, the plain sprite.
/// <summary>A sprite with nothing beyond tk2dBaseSprite.</summary>
public class tk2dSprite : tk2dBaseSprite { }
