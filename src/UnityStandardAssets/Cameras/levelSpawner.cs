/*
 * Builds a bike level when the scene starts. Awake zeroes the static kill counters and calls
 * Spawning. Spawning loads the selected level's levelDetails from Resources and uses its
 * transforms to place the chosen player, the mission-details camera, the finish point and the
 * finish camera. It also copies the escape flag and instruction text, and activates one of five
 * level-content objects by where the level falls in a cycle of five.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UnityStandardAssets.Cameras
{
    public class levelSpawner : MonoBehaviour
    {
        
        public float civillianPanicThreshold;
        public levelDetails levelDef;
        public GameObject[] Players;
        public GameObject[] Enemy;
        hudscript hud;
        public int currentLvl;
        public Text instructions;
        public int currentFinishPointIndex;
       
        public GameObject missionDetailCam;
        public GameObject FinishCamera;
        public Transform finishPos;

        public GameObject BikesParent;
        public GameObject BikeCamera;
        public bool bikeActive;
       
        void Awake()
        {
        
        
            // These statics survive scene loads, so they are zeroed here for hudscript.enemyGap to
            // compare against the totals.
            Constants.enemiesKilled = 0;
            Constants.enemyCoptersKilled = 0;
            Constants.enemyTanksKilled = 0;

            hud = FindObjectOfType<hudscript>();
            Spawning();
        }

        void Update()
        {
        }
      
        public GameObject Level1;
        public GameObject Level2;
   
        public GameObject Level3;
    
        public GameObject Level4;
      
        public GameObject Level5;
      
        public GameObject myPlayer;
        public void Spawning()
        {
            // get level definition 
            levelDef = Resources.Load(
                "LevelDetails/lvl" + Constants.selectedLevel, typeof(levelDetails)) as levelDetails;
            // Player

            foreach (GameObject player in Players)
            {
               // The name is the character value followed by the bike value as text, so values 1
               // and 3 match an object named "13". If nothing matches, no player is activated and
               // myPlayer stays unset.
               if (player.name == Constants.selectedCharacter + string.Empty + Constants.selectedBike)
                {
                    player.gameObject.SetActive(true);
                     player.transform.position = levelDef.player.position;
                    player.transform.rotation = levelDef.player.rotation;
                    BikeCamera.GetComponent<BikeCamera>().target = player.transform;
                    myPlayer = player;
                    GameObject.Find("MissionDetailsCamera").GetComponent<SmoothFollow>().target = player.transform;
                    bikeActive = true;
                }
            }

                // hudscript.enemyGap reads this, so escape levels never complete through kills.
                Constants.isEscapeLevel = levelDef.isEscapelevel;

            missionDetailCam.transform.position = levelDef.InitialCameraPos.position;
            missionDetailCam.transform.rotation = levelDef.InitialCameraPos.rotation;
            finishPos.position = levelDef.FinishPoint.transform.position;
            finishPos.rotation = levelDef.FinishPoint.transform.rotation;

            FinishCamera.transform.position = levelDef.FinishCamPos.position;
            FinishCamera.transform.rotation = levelDef.FinishCamPos.rotation;
          
            instructions.text =  levelDef.mainString;

            // Levels 1, 6, 11 and 16 share Level1, and in general the object used is (level − 1)
            // mod 5 + 1, so level 7 uses Level2. A level outside 1–20 activates none.
            if (Constants.selectedLevel == 1 || Constants.selectedLevel == 6 || Constants.selectedLevel == 11 || Constants.selectedLevel == 16)
            {
                Level1.SetActive(true);
            }
            if (Constants.selectedLevel == 2 || Constants.selectedLevel == 7 || Constants.selectedLevel == 12 || Constants.selectedLevel == 17)
            {
                Level2.SetActive(true);
            }
            if (Constants.selectedLevel == 3 || Constants.selectedLevel == 8 || Constants.selectedLevel == 13 || Constants.selectedLevel == 18)
            {

                Level3.SetActive(true);
            }
            if (Constants.selectedLevel == 4 || Constants.selectedLevel == 9 || Constants.selectedLevel == 14 || Constants.selectedLevel == 19)
            {

                Level4.SetActive(true);
            }
            if (Constants.selectedLevel == 5 || Constants.selectedLevel == 10 || Constants.selectedLevel == 15 || Constants.selectedLevel == 20)
            {

                Level5.SetActive(true);
            }
        }

    }
}
