/*
 * Serves level rows that are generated on demand: a LevelGenerator fills the shared list up to the
 * requested index, and the model returns that row. After injection, Init builds the first
 * generator.
 */
using System.Collections.Generic;

using Assets.Rafting3d.Scripts.Models.GameDesignData;
using Assets.Rafting3d.Scripts.Views;

namespace Assets.Rafting3d.Scripts.Models.GameLevelModel
{
  public sealed class GameLevelModel: IGameLevelModel
  {
    private IList<LevelFieldType[]> CurrentLevelGenerated;

    private ILevelGenerator generator;
       
    [Inject]
    public IDesignDataModel DesignDataModel { get; set; }
    [Inject]
    public ILevelTypeResolver LevelTResolver { get; set; }

    public GameLevelModel()
    {
     
    }

    [PostConstruct]
    public void Init()
    {
      ((IGameLevelModel)this).RegenerateWorld();
    }

    void IGameLevelModel.RegenerateWorld()
    {
      // RegenerateWorld swaps in a new list and a new generator, so a new world starts from row 0.
      if (CurrentLevelGenerated != null)
        CurrentLevelGenerated.Clear();
      CurrentLevelGenerated = new List<LevelFieldType[]>();
      generator = new LevelGenerator(CurrentLevelGenerated, DesignDataModel, LevelTResolver);
    }
    
    LevelFieldType[] IGameLevelModel.GetRowAtPosition(int pos)
    {      
      // Generation must run first; otherwise pos could lie past the end of the list.
      generator.GenerateToIndex(pos);                  
      return CurrentLevelGenerated[pos];
    }
  }
}
