/*
 * In Awake, retextures four materials and picks a skybox according to the current level, so the
 * look is set before the Start methods of objects loaded with it. Levels are grouped by their
 * remainder after dividing by 5. Remainders 0, 2, 3, 4 and 1 use the texture triples 0–2, 3–5,
 * 6–8, 9–11 and 15–17. Within a group, each of the three levels takes a different skybox. The
 * changes go to the Material objects themselves, so every renderer using them is affected.
 */
using UnityEngine;

public class texturechange : MonoBehaviour
{
    public Texture[] textures;
    public Material[] material;
    public Material[] skybox;
    void Awake ()
    {
        // Remainder 0: material[0] and material[3] share textures[0] with one tint, material[1]
        // gets textures[1] with its own tint, and material[2] gets only a texture. Levels 0, 5 and
        // 10 use skyboxes 0, 2 and 1.
        if(GlobalConstant.currentLevel==0||GlobalConstant.currentLevel==5||GlobalConstant.currentLevel==10) {
            material[0].mainTextureScale=new Vector2(1f,1f);

            material[0].mainTexture=textures[0];
            material[0].color=new Color32(255,255,255,255);
            material[1].mainTexture=textures[1];
            material[1].color=new Color32(111,140,48,255);
            material[2].mainTexture=textures[2];
            material[3].mainTexture=textures[0];
            material[3].color=new Color32(255,255,255,255);
            if(GlobalConstant.currentLevel==0) {
                RenderSettings.skybox=skybox[0];
            } else if(GlobalConstant.currentLevel==5) {
                RenderSettings.skybox=skybox[2];
            } else if(GlobalConstant.currentLevel==10) {
                RenderSettings.skybox=skybox[1];
            }
        } else if(GlobalConstant.currentLevel==2||GlobalConstant.currentLevel==7||GlobalConstant.currentLevel==12) {
            // Remainder 2: material[0] and material[3] share textures[3], and with material[1]
            // they take one common tint. Levels 2, 7 and 12 use skyboxes 2, 1 and 0.
            material[0].mainTextureScale=new Vector2(1f,1f);
            material[0].mainTexture=textures[3];
            material[0].color=new Color32(144,138,138,255);
            material[1].mainTexture=textures[4];
            material[1].color=new Color32(144,138,138,255);

            material[2].mainTexture=textures[5];
            material[3].mainTexture=textures[3];
            material[3].color=new Color32(144,138,138,255);
            if(GlobalConstant.currentLevel==2) {
                RenderSettings.skybox=skybox[2];
            } else if(GlobalConstant.currentLevel==7) {
                RenderSettings.skybox=skybox[1];
            } else if(GlobalConstant.currentLevel==12) {
                RenderSettings.skybox=skybox[0];
            }
        } else if(GlobalConstant.currentLevel==3||GlobalConstant.currentLevel==8||GlobalConstant.currentLevel==13) {
            // Remainder 3: here material[0] and material[1] share textures[7], while material[3]
            // takes textures[6]. Setting colours before textures makes no difference, since they
            // are separate properties.
            material[0].color=new Color32(156,150,150,255);
            material[0].mainTextureScale=new Vector2(1f,1f);
            material[1].color=new Color32(156,150,150,255);

            material[0].mainTexture=textures[7];
            material[1].mainTexture=textures[7];
            material[2].mainTexture=textures[8];
            material[3].mainTexture=textures[6];
            material[3].color=new Color32(156,150,150,255);
            if(GlobalConstant.currentLevel==3) {
                RenderSettings.skybox=skybox[0];
            } else if(GlobalConstant.currentLevel==8) {
                RenderSettings.skybox=skybox[2];
            } else if(GlobalConstant.currentLevel==13) {
                RenderSettings.skybox=skybox[1];
            }
        } else if(GlobalConstant.currentLevel==4||GlobalConstant.currentLevel==9||GlobalConstant.currentLevel==14) {
            // Remainder 4 sets no colours, so these materials keep whatever tints they last held,
            // possibly from an earlier level's branch.
            material[0].mainTextureScale=new Vector2(1f,1f);
            material[0].mainTexture=textures[9];
            material[1].mainTexture=textures[10];
            material[2].mainTexture=textures[11];
            material[3].mainTexture=textures[9];

            if(GlobalConstant.currentLevel==4) {
                RenderSettings.skybox=skybox[1];
            } else if(GlobalConstant.currentLevel==9) {
                RenderSettings.skybox=skybox[0];
            } else if(GlobalConstant.currentLevel==14) {
                RenderSettings.skybox=skybox[2];
            }
        } else if(GlobalConstant.currentLevel==1||GlobalConstant.currentLevel==6||GlobalConstant.currentLevel==11) {
            // Remainder 1 uses textures 15 to 17; textures 12 to 14 are read by no branch. Levels
            // outside 0–14 match no branch and change nothing.
            material[0].mainTexture=textures[15];
            material[0].mainTextureScale=new Vector2(1f,1f);
            material[0].color=new Color32(123,123,123,255);
            material[1].mainTexture=textures[16];
            material[1].color=new Color32(123,123,123,255);

            material[3].color=new Color32(123,123,123,255);
            material[2].mainTexture=textures[17];
            material[3].mainTexture=textures[15];
            if(GlobalConstant.currentLevel==1) {
                RenderSettings.skybox=skybox[1];
            } else if(GlobalConstant.currentLevel==6) {
                RenderSettings.skybox=skybox[0];
            } else if(GlobalConstant.currentLevel==11) {
                RenderSettings.skybox=skybox[2];
            }
        }

    }
    void Update ()
    {
	
	}
}
