using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PositionManager : MonoBehaviour
{
    public List<InfoItem> allBalls;
    public List<int> indexList;



    // Use this for initialization
    void Start()
    {
    
        
        allBalls.Add(GameController.Instance.racingModeHandler.infoItem);

    }

    // Update is called once per frame
    void Update()
    {

        allBalls = allBalls.Where(a => a != null).ToList();

        //order the list by their distance
        allBalls = allBalls.OrderBy(x => x.distance).ToList();

        //order the list by their cross checkpoint counter
        allBalls = allBalls.OrderByDescending(z => z.crossCheckPointCounter).ToList();

        //store the 1-n ordering
        indexList = allBalls.Select(y => y.postionItem = allBalls.IndexOf(y) + 1).ToList();


    }
}
