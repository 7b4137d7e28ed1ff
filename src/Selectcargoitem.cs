/*
 * Runs the cargo choice screen for one level. Start shows the panel for the level's group and
 * fills its three price labels, selectcargobtn records which of the three cargos is picked and
 * moves the tick, and ok commits that pick. Levels 0–14 form five groups of three, and every
 * per-group array uses 3 × group plus a slot from 0 to 2. ok writes the choice to
 * GlobalConstant.cargoitems and the price to GlobalConstant.pricemoney; both start cleared, so ok
 * commits nothing until a button call has set selectno.
 */
using UnityEngine;
using UnityEngine.UI;

public class Selectcargoitem : MonoBehaviour
{

    /// <summary>
    /// One panel per level group, indexed by group 0 to 4.
    /// </summary>
    public GameObject[] cargopanels;
    /// <summary>
    /// Cargo objects, three per group at 3 × group + choice − 1, so indices 0 to 14 are used; ok
    /// activates one of them.
    /// </summary>
    public GameObject[] cargoobj;
    /// <summary>
    /// Tick marks laid out like cargoobj; selectcargobtn leaves only one of the current group's
    /// three ticks active.
    /// </summary>
    public GameObject[] tickimage;
    /// <summary>
    /// Activated by ok together with the chosen cargo object.
    /// </summary>
    public GameObject pickup;
    /// <summary>
    /// Current pick: 0 for none, or 1 to 3 once selectcargobtn has run with a valid value.
    /// </summary>
    int selectno;
    /// <summary>
    /// Price labels laid out like cargoobj, three per group, at indices 3 × group to 3 × group + 2.
    /// </summary>
    public Text[] pricetxt;
    /// <summary>
    /// Prices for levels 0–2 in nine entries, three per level at 3 × (level − 3 × group) + choice −
    /// 1, so level 1 uses entries 3 to 5.
    /// </summary>
    public int[] cargopricep1;
    /// <summary>
    /// This array and the three below hold groups 1 to 4 in the same nine-entry layout; level 4,
    /// for instance, reads cargopricep2[3] to cargopricep2[5].
    /// </summary>
    public int[] cargopricep2;
    public int[] cargopricep3;
    public int[] cargopricep4;
    public int[] cargopricep5;
    void Start ()
    {
        // Both the local pick and the shared choice are cleared here, so a value left from an
        // earlier level cannot be committed by ok before a new button call.
        selectno=0;
        GlobalConstant.cargoitems=0;
        // Only the current group's panel is activated. Levels above 14 show no panel. A negative
        // level shows panel 0 but sets no prices, because no inner branch matches.
        if(GlobalConstant.currentLevel<=2) {
            cargopanels[0].SetActive(true);
            if(GlobalConstant.currentLevel==0) {
                // Each label gets "$" followed by the integer price; level 0 reads entries 0, 1
                // and 2.
                pricetxt[0].text="$"+cargopricep1[0].ToString();
                pricetxt[1].text="$"+cargopricep1[1].ToString();
                pricetxt[2].text="$"+cargopricep1[2].ToString();
            } else if(GlobalConstant.currentLevel==1) {
                pricetxt[0].text="$"+cargopricep1[3].ToString();
                pricetxt[1].text="$"+cargopricep1[4].ToString();
                pricetxt[2].text="$"+cargopricep1[5].ToString();
            } else if(GlobalConstant.currentLevel==2) {
                pricetxt[0].text="$"+cargopricep1[6].ToString();
                pricetxt[1].text="$"+cargopricep1[7].ToString();
                pricetxt[2].text="$"+cargopricep1[8].ToString();
            }
        } else if(GlobalConstant.currentLevel>=3&&GlobalConstant.currentLevel<=5) {
            // Group 1 uses labels 3 to 5 and cargopricep2: level 3 reads entries 0–2, level 4
            // reads 3–5 and level 5 reads 6–8.
            cargopanels[1].SetActive(true);
            if(GlobalConstant.currentLevel==3) {
                pricetxt[3].text="$"+cargopricep2[0].ToString();
                pricetxt[4].text="$"+cargopricep2[1].ToString();
                pricetxt[5].text="$"+cargopricep2[2].ToString();
            } else if(GlobalConstant.currentLevel==4) {
                pricetxt[3].text="$"+cargopricep2[3].ToString();
                pricetxt[4].text="$"+cargopricep2[4].ToString();
                pricetxt[5].text="$"+cargopricep2[5].ToString();
            } else if(GlobalConstant.currentLevel==5) {
                pricetxt[3].text="$"+cargopricep2[6].ToString();
                pricetxt[4].text="$"+cargopricep2[7].ToString();
                pricetxt[5].text="$"+cargopricep2[8].ToString();
            }
        } else if(GlobalConstant.currentLevel>=6&&GlobalConstant.currentLevel<=8) {
            // Group 2 uses labels 6 to 8 and cargopricep3, with the same per-level offsets of 0, 3
            // and 6.
            cargopanels[2].SetActive(true);
            if(GlobalConstant.currentLevel==6) {
                pricetxt[6].text="$"+cargopricep3[0].ToString();
                pricetxt[7].text="$"+cargopricep3[1].ToString();
                pricetxt[8].text="$"+cargopricep3[2].ToString();
            } else if(GlobalConstant.currentLevel==7) {
                pricetxt[6].text="$"+cargopricep3[3].ToString();
                pricetxt[7].text="$"+cargopricep3[4].ToString();
                pricetxt[8].text="$"+cargopricep3[5].ToString();
            } else if(GlobalConstant.currentLevel==8) {
                pricetxt[6].text="$"+cargopricep3[6].ToString();
                pricetxt[7].text="$"+cargopricep3[7].ToString();
                pricetxt[8].text="$"+cargopricep3[8].ToString();
            }
        } else if(GlobalConstant.currentLevel>=9&&GlobalConstant.currentLevel<=11) {
            // Group 3 uses labels 9 to 11 and cargopricep4; level 10, for example, shows entries
            // 3, 4 and 5.
            cargopanels[3].SetActive(true);
            if(GlobalConstant.currentLevel==9) {
                pricetxt[9].text="$"+cargopricep4[0].ToString();
                pricetxt[10].text="$"+cargopricep4[1].ToString();
                pricetxt[11].text="$"+cargopricep4[2].ToString();
            } else if(GlobalConstant.currentLevel==10) {
                pricetxt[9].text="$"+cargopricep4[3].ToString();
                pricetxt[10].text="$"+cargopricep4[4].ToString();
                pricetxt[11].text="$"+cargopricep4[5].ToString();
            } else if(GlobalConstant.currentLevel==11) {
                pricetxt[9].text="$"+cargopricep4[6].ToString();
                pricetxt[10].text="$"+cargopricep4[7].ToString();
                pricetxt[11].text="$"+cargopricep4[8].ToString();
            }
        } else if(GlobalConstant.currentLevel>=12&&GlobalConstant.currentLevel<=14) {
            // Group 4 uses labels 12 to 14 and cargopricep5; level 14 shows entries 6, 7 and 8.
            cargopanels[4].SetActive(true);
            if(GlobalConstant.currentLevel==12) {
                pricetxt[12].text="$"+cargopricep5[0].ToString();
                pricetxt[13].text="$"+cargopricep5[1].ToString();
                pricetxt[14].text="$"+cargopricep5[2].ToString();
            } else if(GlobalConstant.currentLevel==13) {
                pricetxt[12].text="$"+cargopricep5[3].ToString();
                pricetxt[13].text="$"+cargopricep5[4].ToString();
                pricetxt[14].text="$"+cargopricep5[5].ToString();
            } else if(GlobalConstant.currentLevel==14) {
                pricetxt[12].text="$"+cargopricep5[6].ToString();
                pricetxt[13].text="$"+cargopricep5[7].ToString();
                pricetxt[14].text="$"+cargopricep5[8].ToString();
            }
        }
    }
    void Update ()
    {
	
	}
    /// <summary>
    /// Takes i from 1 to 3; any other value leaves selectno and the ticks unchanged. The group is
    /// worked out again from the level on each call, the same way Start chose the panel.
    /// </summary>
    public void selectcargobtn(int i) {
        if(GlobalConstant.currentLevel<=2)
         {
            // Setting selectno and switching all three ticks together keeps the visible tick in
            // step with what ok will commit. In group 0 the tick for choice i is tickimage[i − 1].
            if(i==1) {
                selectno=i;
                tickimage[0].SetActive(true);
                tickimage[1].SetActive(false);
                tickimage[2].SetActive(false);
            }
            if(i==2) {
                selectno=i;
                tickimage[1].SetActive(true);

                tickimage[0].SetActive(false);
                tickimage[2].SetActive(false);
            }
            if(i==3) {
                selectno=i;
                tickimage[2].SetActive(true);
                tickimage[1].SetActive(false);

                tickimage[0].SetActive(false);
            }

        } 
        else if(GlobalConstant.currentLevel>=3&&GlobalConstant.currentLevel<=5)
        {
            // Group 1 uses ticks 3 to 5, so choice 2 lights tickimage[4] and clears 3 and 5.
            if(i==1) {
                selectno=i;
                tickimage[3].SetActive(true);
                tickimage[4].SetActive(false);
                tickimage[5].SetActive(false);
            }
            if(i==2) {
                selectno=i;
                tickimage[4].SetActive(true);

                tickimage[3].SetActive(false);
                tickimage[5].SetActive(false);
            }
            if(i==3) {
                selectno=i;
                tickimage[5].SetActive(true);
                tickimage[3].SetActive(false);

                tickimage[4].SetActive(false);
            }

        }
        else if(GlobalConstant.currentLevel>=6&&GlobalConstant.currentLevel<=8)
        {
            // Group 2 uses ticks 6 to 8; choice 1 lights tickimage[6].
            if(i==1) {
                selectno=i;
                tickimage[6].SetActive(true);
                tickimage[7].SetActive(false);
                tickimage[8].SetActive(false);
            }
            if(i==2) {
                selectno=i;
                tickimage[7].SetActive(true);

                tickimage[6].SetActive(false);
                tickimage[8].SetActive(false);
            }
            if(i==3) {
                selectno=i;
                tickimage[8].SetActive(true);
                tickimage[6].SetActive(false);

                tickimage[7].SetActive(false);
            }

        } 
        else if(GlobalConstant.currentLevel>=9&&GlobalConstant.currentLevel<=11)
        {
            // Group 3 uses ticks 9 to 11; choice 3 lights tickimage[11].
            if(i==1) {
                selectno=i;
                tickimage[9].SetActive(true);
                tickimage[10].SetActive(false);
                tickimage[11].SetActive(false);
            }
            if(i==2) {
                selectno=i;
                tickimage[10].SetActive(true);

                tickimage[9].SetActive(false);
                tickimage[11].SetActive(false);
            }
            if(i==3) {
                selectno=i;
                tickimage[11].SetActive(true);
                tickimage[10].SetActive(false);

                tickimage[9].SetActive(false);
            }

        }
        else if(GlobalConstant.currentLevel>=12&&GlobalConstant.currentLevel<=14)
        {
            // Group 4 uses ticks 12 to 14; choice 2 lights tickimage[13].
            if(i==1) {
                selectno=i;
                tickimage[12].SetActive(true);
                tickimage[13].SetActive(false);
                tickimage[14].SetActive(false);
            }
            if(i==2) {
                selectno=i;
                tickimage[13].SetActive(true);

                tickimage[12].SetActive(false);
                tickimage[14].SetActive(false);
            }
            if(i==3) {
                selectno=i;
                tickimage[14].SetActive(true);
                tickimage[13].SetActive(false);

                tickimage[12].SetActive(false);
            }

        }
    }

    /// <summary>
    /// Commits selectno. It stores selectno in GlobalConstant.cargoitems, hides the group's panel
    /// and activates cargoobj[3 × group + selectno − 1] and pickup. It then sets
    /// GlobalConstant.pricemoney to the same price the matching label shows. With selectno 0 every
    /// branch is skipped, so the panel stays open and pricemoney keeps its earlier value.
    /// </summary>
    public void ok() {
        if(GlobalConstant.currentLevel<=2)
        {
            // The price index is 3 × (level − 3 × group) + selectno − 1. For level 2 and choice 1
            // that gives cargopricep1[6], the value Start put into pricetxt[0].
            if(selectno==1) {
                GlobalConstant.cargoitems=1;
                cargopanels[0].SetActive(false);
                cargoobj[0].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==0) {
                    GlobalConstant.pricemoney=cargopricep1[0];
                } else if(GlobalConstant.currentLevel==1) {
                    GlobalConstant.pricemoney=cargopricep1[3];
                } else if(GlobalConstant.currentLevel==2) {
                    GlobalConstant.pricemoney=cargopricep1[6];
                }
            } else if(selectno==2) {
                GlobalConstant.cargoitems=2;
                cargopanels[0].SetActive(false);
                cargoobj[1].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==0) {
                    GlobalConstant.pricemoney=cargopricep1[1];
                } else if(GlobalConstant.currentLevel==1) {
                    GlobalConstant.pricemoney=cargopricep1[4];
                } else if(GlobalConstant.currentLevel==2) {
                    GlobalConstant.pricemoney=cargopricep1[7];
                }
            }else if(selectno==3)
            {
                // Choice 3 in group 0 activates cargoobj[2]; level 0 reads cargopricep1[2] and
                // level 2 reads cargopricep1[8].
                GlobalConstant.cargoitems=3;
                cargopanels[0].SetActive(false);
                cargoobj[2].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==0) {
                    GlobalConstant.pricemoney=cargopricep1[2];
                } else if(GlobalConstant.currentLevel==1) {
                    GlobalConstant.pricemoney=cargopricep1[5];
                } else if(GlobalConstant.currentLevel==2) {
                    GlobalConstant.pricemoney=cargopricep1[8];
                }
            }
        }
        else if(GlobalConstant.currentLevel>=3&&GlobalConstant.currentLevel<=5)
        {
            // Group 1 uses cargoobj 3 to 5 and cargopricep2. Level 5 with choice 3 gives
            // cargoobj[5] and cargopricep2[8].
            if(selectno==1) {
                GlobalConstant.cargoitems=1;
                cargopanels[1].SetActive(false);
                cargoobj[3].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==3) {
                    GlobalConstant.pricemoney=cargopricep2[0];
                } else if(GlobalConstant.currentLevel==4) {
                    GlobalConstant.pricemoney=cargopricep2[3];
                } else if(GlobalConstant.currentLevel==5) {
                    GlobalConstant.pricemoney=cargopricep2[6];
                }
            } else if(selectno==2) {
                GlobalConstant.cargoitems=2;
                cargopanels[1].SetActive(false);
                cargoobj[4].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==3) {
                    GlobalConstant.pricemoney=cargopricep2[1];
                } else if(GlobalConstant.currentLevel==4) {
                    GlobalConstant.pricemoney=cargopricep2[4];
                } else if(GlobalConstant.currentLevel==5) {
                    GlobalConstant.pricemoney=cargopricep2[7];
                }
            }else if(selectno==3)
            {
                GlobalConstant.cargoitems=3;
                cargopanels[1].SetActive(false);
                cargoobj[5].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==3) {
                    GlobalConstant.pricemoney=cargopricep2[2];
                } else if(GlobalConstant.currentLevel==4) {
                    GlobalConstant.pricemoney=cargopricep2[5];
                } else if(GlobalConstant.currentLevel==5) {
                    GlobalConstant.pricemoney=cargopricep2[8];
                }
            }
        }
        else if(GlobalConstant.currentLevel>=6&&GlobalConstant.currentLevel<=8)
        {
            // Group 2 uses cargoobj 6 to 8 and cargopricep3. Level 7 with choice 2 gives
            // cargoobj[7] and cargopricep3[4].
            if(selectno==1) {
                GlobalConstant.cargoitems=1;
                cargopanels[2].SetActive(false);
                cargoobj[6].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==6) {
                    GlobalConstant.pricemoney=cargopricep3[0];
                } else if(GlobalConstant.currentLevel==7) {
                    GlobalConstant.pricemoney=cargopricep3[3];
                } else if(GlobalConstant.currentLevel==8) {
                    GlobalConstant.pricemoney=cargopricep3[6];
                }
            } else if(selectno==2) {
                GlobalConstant.cargoitems=2;
                cargopanels[2].SetActive(false);
                cargoobj[7].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==6) {
                    GlobalConstant.pricemoney=cargopricep3[1];
                } else if(GlobalConstant.currentLevel==7) {
                    GlobalConstant.pricemoney=cargopricep3[4];
                } else if(GlobalConstant.currentLevel==8) {
                    GlobalConstant.pricemoney=cargopricep3[7];
                }
            }else if(selectno==3)
            {
                GlobalConstant.cargoitems=3;
                cargopanels[2].SetActive(false);
                cargoobj[8].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==6) {
                    GlobalConstant.pricemoney=cargopricep3[2];
                } else if(GlobalConstant.currentLevel==7) {
                    GlobalConstant.pricemoney=cargopricep3[5];
                } else if(GlobalConstant.currentLevel==8) {
                    GlobalConstant.pricemoney=cargopricep3[8];
                }
            }
        }
        else if(GlobalConstant.currentLevel>=9&&GlobalConstant.currentLevel<=11)
        {
            // Group 3 uses cargoobj 9 to 11 and cargopricep4. Level 10 with choice 3 gives
            // cargoobj[11] and cargopricep4[5].
            if(selectno==1) {
                GlobalConstant.cargoitems=1;
                cargopanels[3].SetActive(false);
                cargoobj[9].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==9) {
                    GlobalConstant.pricemoney=cargopricep4[0];
                } else if(GlobalConstant.currentLevel==10) {
                    GlobalConstant.pricemoney=cargopricep4[3];
                } else if(GlobalConstant.currentLevel==11) {
                    GlobalConstant.pricemoney=cargopricep4[6];
                }
            } else if(selectno==2) {
                GlobalConstant.cargoitems=2;
                cargopanels[3].SetActive(false);
                cargoobj[10].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==9) {
                    GlobalConstant.pricemoney=cargopricep4[1];
                } else if(GlobalConstant.currentLevel==10) {
                    GlobalConstant.pricemoney=cargopricep4[4];
                } else if(GlobalConstant.currentLevel==11) {
                    GlobalConstant.pricemoney=cargopricep4[7];
                }
            }else if(selectno==3)
            {
                GlobalConstant.cargoitems=3;
                cargopanels[3].SetActive(false);
                cargoobj[11].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==9) {
                    GlobalConstant.pricemoney=cargopricep4[2];
                } else if(GlobalConstant.currentLevel==10) {
                    GlobalConstant.pricemoney=cargopricep4[5];
                } else if(GlobalConstant.currentLevel==11) {
                    GlobalConstant.pricemoney=cargopricep4[8];
                }
            }
        }
        else if(GlobalConstant.currentLevel>=12&&GlobalConstant.currentLevel<=14)
        {
            // Group 4 uses cargoobj 12 to 14 and cargopricep5. Level 12 with choice 1 gives
            // cargoobj[12] and cargopricep5[0].
            if(selectno==1) {
                GlobalConstant.cargoitems=1;
                cargopanels[4].SetActive(false);
                cargoobj[12].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==12) {
                    GlobalConstant.pricemoney=cargopricep5[0];
                } else if(GlobalConstant.currentLevel==13) {
                    GlobalConstant.pricemoney=cargopricep5[3];
                } else if(GlobalConstant.currentLevel==14) {
                    GlobalConstant.pricemoney=cargopricep5[6];
                }
            } else if(selectno==2) {
                GlobalConstant.cargoitems=2;
                cargopanels[4].SetActive(false);
                cargoobj[13].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==12) {
                    GlobalConstant.pricemoney=cargopricep5[1];
                } else if(GlobalConstant.currentLevel==13) {
                    GlobalConstant.pricemoney=cargopricep5[4];
                } else if(GlobalConstant.currentLevel==14) {
                    GlobalConstant.pricemoney=cargopricep5[7];
                }
            }else if(selectno==3)
            {
                GlobalConstant.cargoitems=3;
                cargopanels[4].SetActive(false);
                cargoobj[14].SetActive(true);
                pickup.SetActive(true);
                if(GlobalConstant.currentLevel==12) {
                    GlobalConstant.pricemoney=cargopricep5[2];
                } else if(GlobalConstant.currentLevel==13) {
                    GlobalConstant.pricemoney=cargopricep5[5];
                } else if(GlobalConstant.currentLevel==14) {
                    GlobalConstant.pricemoney=cargopricep5[8];
                }
            }
        }
        // Logs the committed price, or the earlier value when nothing was picked.
        Debug.Log(GlobalConstant.pricemoney);
    }
}
