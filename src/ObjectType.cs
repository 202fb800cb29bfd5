/// <summary>
/// Serializable object kinds; most entries from Floor to Torii_2 are single bits from 1 to 131072,
/// while entries from LanturnStand onward grow by one.
/// </summary>
[System.Serializable]
public enum ObjectType {
    //cut
    Floor = 1<<0,
    House = 1<<1,
    Makiwara = 1<<2,
    Bale = 1<<3,
    NoticeBoard = 1<<4,
    Bamboo = 1<<5,
    BambooShoot = 1<<6,
    Bomb_1 = 1<<7,
    Bomb_2 = 1<<8,
    Radish = 1<<9,
    WaterMelon = 1<<10,
    WaterMelon2 = WaterMelon + 1,
    FoldingFan = 1<<11,
    BambooForest = 1<<12,
    MapBox = 1<<13,
    Scroll = 1<<14,
    Will_O_TheWisp = 1<<15,
    Torii_1 = 1<<16,
    Torii_2 = 1<<17,
    //noCut
    LanturnStand = 1<<18,
    /// <summary>
    /// Scarecrow is 262144 + 1 = 262145, Log is 262146, and so on up to CherryBlossomParticle at
    /// 262161.
    /// </summary>
    Scarecrow = LanturnStand+1,
    Log = LanturnStand+2,
    Dart = LanturnStand+3,
    Lanterns = LanturnStand+4,
    Stone = LanturnStand+5,
    FoldingScreen = LanturnStand+6,
    Armor = LanturnStand+7,
    Kimono = LanturnStand+8,
    BattleFlags = LanturnStand+9,
    Arrow = LanturnStand+10,
    CherryBlossoms = LanturnStand+11,
    MaskOfFox = LanturnStand+12,
    Sprider = LanturnStand+13,
    Temari = LanturnStand+14,
    Trees = LanturnStand+15,
    Fence = LanturnStand+16,
    CherryBlossomParticle = LanturnStand+17,
}
