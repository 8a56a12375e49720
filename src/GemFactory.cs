/// <summary>
/// Builds randomized gem descriptors. A weighted roll picks a GEM_TYPE, and InitGem turns that type
/// into a GemInfo with a sprite name, a score and a weight. GamFactory is a lazily created
/// singleton reached through instance(). The roll never yields FLYING_SAUCER, which only
/// InitSpaceship produces.
/// </summary>
public enum GEM_TYPE
{
    SMALL_GEM
  , MEDIUM_GEM
  , BIG_GEM
  , SMALL_ASTEROID
  , BIG_ASTEROID
  , STRENGTH_POTION
  , TIME_FREEZE
  , FLYING_SAUCER
}

public class GemInfo
{
    public GEM_TYPE Type;
    public string SpriteName;
    public int Score;
    public float Weight;
}

public class GamFactory
{
    private static GamFactory _instance;

    public static GamFactory instance()
    {
        if(_instance == null)
        _instance = new GamFactory();
        return _instance;
    }

    GEM_TYPE PickRandomGemType()
    {


        // rand runs from 0 to 99, so the thresholds below act as percentages: 2 time freeze, 2
        // strength potion, 5 small gem, 5 big asteroid, 11 small asteroid, 30 big gem and 45
        // medium gem. For example, rand = 20 passes the first four tests and returns
        // SMALL_ASTEROID.
        int rand = UnityEngine.Random.Range(0, 100);


        if(rand < 2)
        {
            return GEM_TYPE.TIME_FREEZE;
        
        }
        else if (rand < 4)
        {
            return GEM_TYPE.STRENGTH_POTION;
        }
        if (rand < 9)
         return GEM_TYPE.SMALL_GEM;
        else if (rand < 14)
            return GEM_TYPE.BIG_ASTEROID;
        else if (rand < 25)
            return GEM_TYPE.SMALL_ASTEROID;
        else if (rand < 55)
            return GEM_TYPE.BIG_GEM;
        else
            return GEM_TYPE.MEDIUM_GEM;
    }
    public GemInfo InitGem()
    {
        string name  = string.Empty;
        int score = -1;
        float weight  = 0.0f;

        GEM_TYPE type = PickRandomGemType();

        switch (type)
        {
            case GEM_TYPE.SMALL_GEM:
                 name = "gem_";

                // Integer Range excludes its upper bound, so this gives gem_1 or gem_2.
                int gem1 = UnityEngine.Random.Range(0, 2) + 1;
                name += (gem1);
                score = 35;
                weight = 2.5f;
                break;

            case GEM_TYPE.MEDIUM_GEM:
                
                name = "gem_";

                int gem3 = UnityEngine.Random.Range(0, 2) + 1;
                name += (gem3);
                score = 10;
                weight = 5.0f;
                break;

            case GEM_TYPE.BIG_GEM:
                name = "gem_";

                // Big gems use sprites 3 or 4, kept apart from the 1 and 2 that small and medium
                // gems share.
                int gem2 = UnityEngine.Random.Range(0, 2) + 3;
                name += (gem2);
                score = 25;
                weight = 20.0f;
                break;
            case GEM_TYPE.SMALL_ASTEROID:
                name = "asteroid_";
                // This gives asteroid_4 through asteroid_9, while big asteroids use 1 through 3.
                int ast2 = UnityEngine.Random.Range(0, 6) + 4;
                name += (ast2);
                score = 1;
                weight = 5.0f;
                break;

            case GEM_TYPE.BIG_ASTEROID:

                name = "asteroid_";
                int ast1 = UnityEngine.Random.Range(0, 3) + 1;
                name += (ast1);
                score = 5;
                weight = 20.0f;
                break;
            case GEM_TYPE.STRENGTH_POTION:
                name = "potion2";
                score = 0;
                weight = 5.0f;
                break;
            case GEM_TYPE.TIME_FREEZE:
                name = "freeze2";
                score = 0;
                weight = 5.0f;
                break;
            default:
                break;
        }
        // Every name, the fixed potion and freeze names included, gets Tools.PNG appended.
        name += Tools.PNG;

        return new GemInfo() { Type = type, SpriteName = name, Score = score, Weight = weight };
    }


    public GemInfo InitSpaceship()
    {
        string name = "UFO_CRAZY_JAR_MISC_bonus-item-mini_v001";
        int score = 40;
        float weight = 10.0f;

        return new GemInfo() { Type = GEM_TYPE.FLYING_SAUCER, SpriteName = name, Score = score, Weight = weight };
    }
}
