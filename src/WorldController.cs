/*
 * Runs the match. It spawns a random prefab at a random spawn point every randomSpawnCooldown
 * seconds. It also moves a shared score between 0 and 1 according to which radio has a
 * transmission open. Broadcasters report through OpenTransmission and CloseTransmission, and
 * Update turns the two flags into a balance, shows the score on winSlider and calls PlayerWon at
 * either end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WorldController : MonoBehaviour
{
    public Slider winSlider;

    public Text winText;
    public GameObject winPanel;

    
    private Transmission transmission;
    public bool transmissionGreen;
    public Transform radioGreen;
    public bool transmissionRed;
    public Transform radioRed;
    private enum Transmission
    {
        none,
        green,
        red,
    }

    private float score = 0.5f;

    public List<GameObject> stuffToRandomSpawn;
    public List<GameObject> placesToRandomSpawn;

    private float randomSpawnTimer;
    public float randomSpawnCooldown = 5f;

    public void MainMenu()
    {
        SceneManager.LoadScene("mainmenu");
    }
    // Update is called once per frame
    void Update()
    {
        randomSpawnTimer += Time.deltaTime;
        if(randomSpawnTimer> randomSpawnCooldown)
        {
            // Integer Random.Range excludes the upper bound, so any index from 0 to Count-1 can be
            // picked.
            GameObject _stuff = Instantiate( stuffToRandomSpawn[Random.Range(0,stuffToRandomSpawn.Count)]);
            _stuff.transform.position = placesToRandomSpawn[Random.Range(0, placesToRandomSpawn.Count)].transform.position;
            randomSpawnTimer = 0;
        }

        int _linkBalance = 0;
        if (transmissionGreen)
        {
            _linkBalance += 1;
        }
        if (transmissionRed)
        {
            _linkBalance -= 1;
        }

        // Only a single open transmission moves the score; both open or both closed cancel to
        // none.
        if(_linkBalance == 1)
        {
            transmission = Transmission.green;
        }
        if(_linkBalance == -1)
        {
            transmission = Transmission.red;
        }
        if(_linkBalance == 0)
        {
            transmission = Transmission.none;
        }

        switch (transmission){
            case Transmission.green:
                // Starting from 0.5, 15 seconds of green alone reach 1, and 15 seconds of red
                // alone reach 0.
                score += Time.deltaTime/30;
                break;
            case Transmission.red:
                score -= Time.deltaTime/30;
                break;
        }
        winSlider.value = score;

        // Checked every frame, so PlayerWon is called again on later frames while the score stays
        // beyond the bound.
        if (score >= 1)
        {
            PlayerWon(true);
        }

        if (score <= 0)
        {
            PlayerWon(false);
        }
    }

    public void PlayerWon(bool Green)
    {
        if (Green)
        {
            winText.text = "Player Green WON";
            winPanel.GetComponent<Image>().color = Color.green;
        }
        else
        {
            winText.text = "Player Red WON";
            winPanel.GetComponent<Image>().color = Color.red;
        }
        winPanel.SetActive(true);
    }

    public void OpenTransmission(Transform radio)
    {
        if (radio == radioGreen)
        {
            transmissionGreen = true;
        }
        else
        {
            // Any radio other than radioGreen is treated as red.
            transmissionRed = true;
        }
    }
    public void CloseTransmission(Transform radio)
    {
        if (radio == radioGreen)
        {
            transmissionGreen = false;
        }
        else
        {
            transmissionRed = false;
        }
    }
}
