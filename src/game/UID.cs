namespace game
{
	/// <summary>
	/// Units and shells. Cards sort in this order; Stat's table holds values below 45.
	/// </summary>
	public enum UID
	{
		None = 0,
		U_Rifle, U_SMG, U_Bar, U_MG, U_Sniper, U_AT, U_Grenade,
		U_Mortar, U_Jeep, U_HalfTrack, U_GreyHound, U_Wolverine, U_Sherman, U_Priest,
		U_FireFly, U_Pershing, U_Calliope, U_GMC,
		G_Rifle, G_SMG, G_StG44, G_MG, G_Sniper, G_AT, G_Grenade,
		G_Pak40, G_Hanomag, G_Sdkfz222, G_Puma, G_PanzerIV, G_StugIII, G_Wespe,
		G_Panther, G_Tiger, G_StrumTiger, G_Sig33,
		GunProjectile, CannonProjectile, RocketProjectile, CannonBallistic, MortarShell,
		U_GrenadeShell, G_GrenadeShell,
	}

	public static class UIDExtension
	{
		/// <summary>
		/// True for a placeable unit: it has stats and a tier other than the shells'.
		/// </summary>
		public static bool Check( this UID uid )
		{
			Props props = Stat.Get( uid );
			return props != null && props._tier != TIER.P;
		}
	}
}
