/*
 * Serializable records for one parsed cross-promotion entry each: a rotating icon, a full-screen
 * CP image with its close delay and description, or a rotating banner, each with priority and
 * package.
 */
using UnityEngine;

//game data
[System.Serializable]
public class CpIconData
{
    public float iconRefrestTime;
    public int iconPriority;
    public string iconImageAdress;
    public string iconGamePackage;
}

[System.Serializable]
public class CPData
{
    public int CpPriority;
    public string CpimageAdress;
    public string CpGamePackage;
    public string CpDescription;
    public int CloseBtnWait;
}

[System.Serializable]
public class CpBanData
{
    public string BanImageAdress;
    public string BanGamePackage;
    public int BanPriority;
    public float BanRefrestTime;
}
