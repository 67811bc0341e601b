// Build indices: 0 the Loading scene, 1 the restaurant, named in several ways by the code; MatchGame, a battle scene, is not built.
public enum SceneName
{
    Loading = 0,
    EducationGame = 1,
    Education = 1,
    EduScene = 1,
    StoreMapScene = 1,
    MatchGame = 2,
}
