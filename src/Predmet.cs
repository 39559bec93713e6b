/// <summary>
/// An entry of the player's inventory list (gg_anim.list): the id of the item in that slot.
/// </summary>
[System.Serializable]
public class Predmet
{
   public int id;
}
