/*
 * Shows the player's score as a whole number, next to a flag that moves from green to blue, red
 * and black as the score passes 3000, 6000 and 10000. Each FixedUpdate checks these thresholds in
 * order. Each step unlocks an achievement and recolours and plays the two particle children. The
 * sprite is chosen by casting the enum to an index into flags. ResetFlags goes back to green for a
 * new run.
 */
using UnityEngine;

public enum FlagEnum
{
    GREEN,
    BLUE,
    RED,
    BLACK
}

public class ScoreFlags : MonoBehaviour
{

    private FlagEnum _indexFlagEnum;

    private Transform scoreText;

    /// <summary>
    /// Indexed by FlagEnum value, so it needs four sprites in GREEN, BLUE, RED, BLACK order.
    /// </summary>
    public Sprite[] flags;
    public FlagEnum indexFlagEnum => _indexFlagEnum;

    // Start is called before the first frame update
    void Start()
    {
        //Bandera verde
        this.gameObject.GetComponent<SpriteRenderer>().sprite = flags[(int)FlagEnum.GREEN];
        scoreText = this.transform.GetChild(0);
    }

    void FixedUpdate()
    {
        UpdateFlag();

        // The cast truncates, so a score of 2999.9 shows as 2999.
        scoreText.GetComponent<TextMesh>().text = ((int)GameData.instance.playerData.score).ToString(); 
    }    

    private void UpdateFlag()
    {
        // Checking the current flag makes each achievement fire only once per run. Because the
        // checks run one after another, a score that jumps from 2000 to 11000 in one step passes
        // all three in the same call.
        if (GameData.instance.playerData.score >= 3000 && _indexFlagEnum == FlagEnum.GREEN )
        {
            GameData.instance.achievements.AchievementBeginner();
            this.transform.GetChild(1).GetComponent<ParticleSystem>().startColor = new Color32(87, 160, 227, 255);
            this.transform.GetChild(2).GetComponent<ParticleSystem>().startColor = new Color32(146, 175, 201, 255);
            PlayParticleSystem();
            _indexFlagEnum = FlagEnum.BLUE;

        }
        if (GameData.instance.playerData.score >= 6000 && _indexFlagEnum == FlagEnum.BLUE)
        {
            GameData.instance.achievements.AchievementRookie();
            this.transform.GetChild(1).GetComponent<ParticleSystem>().startColor = new Color32(251, 55, 55, 255);
            this.transform.GetChild(2).GetComponent<ParticleSystem>().startColor = new Color32(244, 109, 109, 255);
            _indexFlagEnum = FlagEnum.RED;


            PlayParticleSystem();


        }
        if (GameData.instance.playerData.score >= 10000 && _indexFlagEnum == FlagEnum.RED)
        {
            GameData.instance.achievements.AchievementNotForCardiacs();
            this.transform.GetChild(1).GetComponent<ParticleSystem>().startColor = new Color32(0, 0, 0, 255);
            this.transform.GetChild(2).GetComponent<ParticleSystem>().startColor = new Color32(69, 69, 69, 255);
            PlayParticleSystem();
            _indexFlagEnum = FlagEnum.BLACK;

        }
        this.gameObject.GetComponent<SpriteRenderer>().sprite = flags[(int)_indexFlagEnum];
    }

    private void PlayParticleSystem()
    {
        this.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
        this.transform.GetChild(2).GetComponent<ParticleSystem>().Play();
    }
    public void ResetFlags()
    {
        _indexFlagEnum = FlagEnum.GREEN;
        //Bandera verde
        this.gameObject.GetComponent<SpriteRenderer>().sprite = flags[(int)FlagEnum.GREEN];
    }
}
