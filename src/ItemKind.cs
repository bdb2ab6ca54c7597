/// <summary>
/// Groups items by numeric range: weapons 1 to 11 before MaxWeapon (12), bullets 101 to 106 before
/// MaxBullet (107), armor 201 to 208 before MaxArmor (209), and other items from 301.
/// </summary>
public enum ItemKind
{
	None = 0,
	
	Weapon_Pistol,
	Weapon_RifleRemington,
	Weapon_Uzi,
	Weapon_MP5,
	Weapon_Shotgun,
	Weapon_M4A1,
	Weapon_AK47,
	Weapon_SniperRifle,
	Weapon_MachineGunM249,
	Weapon_GrenadeLauncherM32,
	Weapon_HandGrenade,
	
	MaxWeapon,
	
	MinBullet = 100,
	
	Bullet_9mm,
	Bullet_7_62,
	Bullet_5_56,
	Bullet_Rocket,
	Bullet_ShotgunShell,
	Bullet_HandGrenade,

	MaxBullet,
	
	MinArmor  = 200,
	
	Armor_HardHat,
	Armor_RugbyHelm,
	Armor_BattleHelmet,
	Armor_AdvancedCombatHelmet,
	Armor_Pan,
	Armor_AncientKnightArmor,
	Armor_BodyArmor,
	Armor_ModularTacticalVest,
	
	MaxArmor,
	
	MedPack = 301,
	Money,
	Survivor,
	
}
