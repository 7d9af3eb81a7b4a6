/*
 * Fills the shared Config.AllMissions list with a fixed set of 24 missions and is the only code in
 * this file. The missions are built in three passes of eight, one per track, always in the same
 * track order: Docker, Home, Forest, Mountain, Parking, Speed, Bridge, Church. Id runs from 1 to
 * 24 in insertion order. Starting from an empty list, Id n therefore sits at index n-1, and Id k,
 * k+8 and k+16 always name the same track with the same spotId. From one pass to the next, star1
 * and coin rise or stay level for each track, opt2 drops after the first pass, and opt3 switches
 * from 0 to 1 in the third pass.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public static class InitMissions {

	/// <summary>
	/// Builds the list in place, so it can be called more than once. A null list is replaced by a
	/// new one, and a non-empty list is emptied before the 24 missions are added again. Each call
	/// adds new OneMission objects, so references taken from an earlier call are no longer in the
	/// list afterwards.
	/// </summary>
	public static void setAllMissions(){

        // Check if AllMissions isn't null, else add new one

	    if(Config.AllMissions != null){
			// Si on repasse par le menu, on reboot les missions pour ne pas continuer avec celle initialisés précédemment
			if(Config.AllMissions.Count>0){
				// Clearing keeps the same List instance, so any code already holding a reference
				// to Config.AllMissions sees the rebuilt content. Without this step, a second call
				// would append another 24 entries and every Id would appear twice.
				Config.AllMissions.Clear();
			}
		}else{
			// Init all mission objects
			Config.AllMissions = new List<OneMission>(); 
		}

        // Docker track
        OneMission DockerMission = new OneMission();
        // spotId does not follow Id order. The track-to-spot pairs are Docker 1, Speed 2, Mountain
        // 3, Parking 4, Church 5, Home 6, Forest 7 and Bridge 8, and each pair is repeated
        // unchanged in all three passes.
        DockerMission.Id = 1;
        DockerMission.spotId = 1;
		// Type 47, star3 20, star2 10 and opt1 1 are identical in all 24 missions. Only star1,
		// opt2, opt3, coin and traffic vary between entries.
		DockerMission.Type = 47;
		DockerMission.star3 = 20f;
		DockerMission.star2 = 10f;
		// star1 is the only star value that differs per mission, and it grows for each track from
		// pass to pass. For example, Docker goes 1500, 4100, 6900 and Mountain goes 5800, 11500,
		// 18100.
		DockerMission.star1 = 1500f;
		DockerMission.line1 = "Docker Track";
		DockerMission.opt1 = 1;
		// opt2 is highest in the first pass, and passes two and three share a lower value for
		// every track, e.g. Docker 80, 65, 65 and Speed 160, 150, 150.
		DockerMission.opt2 = 80f;
		DockerMission.opt3 = 0.0f;
		// In the first pass, coin is 500 for the first five tracks and 1000 for the last three
		// (Speed, Bridge, Church).
		DockerMission.coin = 500;
        Config.AllMissions.Add(DockerMission);

		// Home track
		// Objectif 2 - Home track - Tous les adversaires, aucun bonus, sans trafic
		OneMission HomeMission = new OneMission();
        HomeMission.Id = 2;
        HomeMission.spotId = 6;
        HomeMission.Type = 47;
        HomeMission.star3 = 20f;
        HomeMission.star2 = 10f;
        HomeMission.star1 = 3600f;
        HomeMission.line1 = "Home Track";
        HomeMission.opt1 = 1;
		HomeMission.opt2 = 110f;
		HomeMission.opt3 = 0.0f;
		HomeMission.coin = 500;
		// traffic is set to false only on Home, Forest, Bridge and Church, in every pass. Docker,
		// Mountain, Parking and Speed never assign it, so they keep whatever value a new
		// OneMission starts with.
		HomeMission.traffic = false;
        Config.AllMissions.Add(HomeMission);

		// Foret track
		// Objectif 2 - Forest track - Tous les adversaires, aucun bonus, sans trafic
		OneMission ForestMission = new OneMission();
        ForestMission.Id = 3;
        ForestMission.spotId = 7;
        ForestMission.Type = 47;
        ForestMission.star3 = 20f;
		ForestMission.star2 = 10f;
		ForestMission.star1 = 4600f;
        ForestMission.line1 = "Forest Track";
        ForestMission.opt1 = 1;
		ForestMission.opt2 = 120f;
		ForestMission.opt3 = 0.0f;
		ForestMission.coin = 500;
		ForestMission.traffic = false;
		Config.AllMissions.Add(ForestMission);

		// Montagne track
		// Objectif 1 - Mountain track - Tous les adversaires, aucun bonus
		OneMission MountainMission = new OneMission();
		MountainMission.Id = 4;
		MountainMission.spotId = 3;
		MountainMission.Type = 47;
		MountainMission.star3 = 20f;
		MountainMission.star2 = 10f;
		MountainMission.star1 = 5800f;
		MountainMission.line1 = "Mountain Track";
		MountainMission.opt1 = 1;
		MountainMission.opt2 = 130f;
		MountainMission.opt3 = 0.0f;
		MountainMission.coin = 500;
		// Mountain leaves traffic unassigned, like Docker, Parking and Speed.
		Config.AllMissions.Add(MountainMission);

        // Parking track
        // Objectif 1 - Parking track - Tous les adversaires, aucun bonus
        OneMission ParkingMission = new OneMission();
		ParkingMission.Id = 5;
        ParkingMission.spotId = 4;
        ParkingMission.Type = 47;
        ParkingMission.star3 = 20f;
		ParkingMission.star2 = 10f;
        ParkingMission.star1 = 2400f;
        ParkingMission.line1 = "Parking Track";
        ParkingMission.opt1 = 1;
        ParkingMission.opt2 = 105f;
        ParkingMission.opt3 = 0.0f;
        ParkingMission.coin = 500;
        Config.AllMissions.Add(ParkingMission);

        // Speed track
        // Objectif 1 - Speed track - Tous les adversaires, aucun bonus
        OneMission SpeedMission = new OneMission();
		SpeedMission.Id = 6;
        SpeedMission.spotId = 2;
        SpeedMission.Type = 47;
        SpeedMission.star3 = 20f;
        SpeedMission.star2 = 10f;
        SpeedMission.star1 = 7500f;
        SpeedMission.line1 = "Speed Track";
        SpeedMission.opt1 = 1;
        SpeedMission.opt2 = 160f;
        SpeedMission.opt3 = 0.0f;
        // Speed is the first track in this pass to pay 1000 instead of 500.
        SpeedMission.coin = 1000;
        Config.AllMissions.Add(SpeedMission);

        // Bridge track
        // Objectif 3 - Bridge track - Tous les adversaires, aucun bonus, sans trafic
        OneMission BridgeMission = new OneMission();
		BridgeMission.Id = 7;
        BridgeMission.spotId = 8;
        BridgeMission.Type = 47;
        BridgeMission.star3 = 20f;
        BridgeMission.star2 = 10f;
        BridgeMission.star1 = 6000f;
        BridgeMission.line1 = "Bridge Track";
        BridgeMission.opt1 = 1;
        BridgeMission.opt2 = 155f;
        BridgeMission.opt3 = 0.0f;
        BridgeMission.coin = 1000;
		BridgeMission.traffic = false;
        Config.AllMissions.Add(BridgeMission);

        // Church track
        // Objectif 1 - Church track - Tous les adversaires, aucun bonus, sans trafic
        OneMission ChurchMission = new OneMission();
		ChurchMission.Id = 8;
        ChurchMission.spotId = 5;
        ChurchMission.Type = 47;
        ChurchMission.star3 = 20f;
        ChurchMission.star2 = 10f;
        ChurchMission.star1 = 4300f;
        ChurchMission.line1 = "Church Track";
        ChurchMission.opt1 = 1;
        ChurchMission.opt2 = 110f;
        ChurchMission.opt3 = 0.0f;
        ChurchMission.coin = 1000;
		ChurchMission.traffic = false;
        Config.AllMissions.Add(ChurchMission);

        /* *************** 
		 * 					 
		 * Second missions
		 * 
 		* ***************
		*/

		// Docker track
		// Objectif 1
		OneMission DockerMission2 = new OneMission();
		// The second pass starts at Id 9 and repeats the first pass's track order and spotIds, so
		// each Id here is eight above the matching first-pass mission.
		DockerMission2.Id = 9;
		DockerMission2.spotId = 1;
		DockerMission2.Type = 47;
		DockerMission2.star3 = 20f;
		DockerMission2.star2 = 10f;
		// Docker's star1 rises from 1500 to 4100 in this pass.
		DockerMission2.star1 = 4100f;
		DockerMission2.line1 = "Docker Track";
		DockerMission2.opt1 = 1;
		// opt2 drops from 80 to 65 for Docker. Every track loses 10 or 15 from its first-pass
		// opt2.
		DockerMission2.opt2 = 65f;
		DockerMission2.opt3 = 0.0f;
		DockerMission2.coin = 1000;
		Config.AllMissions.Add(DockerMission2);

		// Home track 
		// Objectif 2
		OneMission HomeMission2 = new OneMission();
		HomeMission2.Id = 10;
		HomeMission2.spotId = 6;
		HomeMission2.Type = 47;
		HomeMission2.star3 = 20f;
		HomeMission2.star2 = 10f;
		HomeMission2.star1 = 7200f;
		HomeMission2.line1 = "Home Track";
		HomeMission2.opt1 = 1;
		HomeMission2.opt2 = 100f;
		HomeMission2.opt3 = 0.0f;
		HomeMission2.coin = 1000;
		HomeMission2.traffic = false;
		Config.AllMissions.Add(HomeMission2);

		// Foret track
		// Objectif 2
		OneMission ForestMission2 = new OneMission();
		ForestMission2.Id = 11;
		ForestMission2.spotId = 7;
		ForestMission2.Type = 47;
		ForestMission2.star3 = 20f;
		ForestMission2.star2 = 10f;
		ForestMission2.star1 = 7400f;
		ForestMission2.line1 = "Forest Track";
		ForestMission2.opt1 = 1;
		ForestMission2.opt2 = 110f;
		ForestMission2.opt3 = 0.0f;
		// From Forest onward, this pass pays 1600. Church, the last entry of the pass, pays 2500.
		ForestMission2.coin = 1600;
		ForestMission2.traffic = false;
		Config.AllMissions.Add(ForestMission2);

		// Montagne track
		// Objectif 1
		OneMission MountainMission2 = new OneMission();
		MountainMission2.Id = 12;
		MountainMission2.spotId = 3;
		MountainMission2.Type = 47;
		MountainMission2.star3 = 20f;
		MountainMission2.star2 = 10f;
		MountainMission2.star1 = 11500f;
		MountainMission2.line1 = "Mountain Track";
		MountainMission2.opt1 = 1;
		MountainMission2.opt2 = 120f;
		MountainMission2.opt3 = 0.0f;
		MountainMission2.coin = 1600;
		Config.AllMissions.Add(MountainMission2);

		// Parking track
		// Objectif 1
		OneMission ParkingMission2 = new OneMission();
		ParkingMission2.Id = 13;
		ParkingMission2.spotId = 4;
		ParkingMission2.Type = 47;
		ParkingMission2.star3 = 20f;
		ParkingMission2.star2 = 10f;
		ParkingMission2.star1 = 5700f;
		ParkingMission2.line1 = "Parking Track";
		ParkingMission2.opt1 = 1;
		ParkingMission2.opt2 = 95f;
		ParkingMission2.opt3 = 0.0f;
		ParkingMission2.coin = 1600;
		Config.AllMissions.Add(ParkingMission2);

		// Speed track
		// Objectif 1
		OneMission SpeedMission2 = new OneMission();
		SpeedMission2.Id = 14;
		SpeedMission2.spotId = 2;
		SpeedMission2.Type = 47;
		SpeedMission2.star3 = 20f;
		SpeedMission2.star2 = 10f;
		SpeedMission2.star1 = 12400f;
		SpeedMission2.line1 = "Speed Track";
		SpeedMission2.opt1 = 1;
		SpeedMission2.opt2 = 150f;
		SpeedMission2.opt3 = 0.0f;
		SpeedMission2.coin = 1600;
		Config.AllMissions.Add(SpeedMission2);

		// Bridge track
		// Objectif 3
		OneMission BridgeMission2 = new OneMission();
		BridgeMission2.Id = 15;
		BridgeMission2.spotId = 8;
		BridgeMission2.Type = 47;
		BridgeMission2.star3 = 20f;
		BridgeMission2.star2 = 10f;
		BridgeMission2.star1 = 9500f;
		BridgeMission2.line1 = "Bridge Track";
		BridgeMission2.opt1 = 1;
		BridgeMission2.opt2 = 145f;
		BridgeMission2.opt3 = 0.0f;
		BridgeMission2.coin = 1600;
		BridgeMission2.traffic = false;
		Config.AllMissions.Add(BridgeMission2);

		// Church track
		// Objectif 1
		OneMission bChurchMission2 = new OneMission();
		bChurchMission2.Id = 16;
		bChurchMission2.spotId = 5;
		bChurchMission2.Type = 47;
		bChurchMission2.star3 = 20f;
		bChurchMission2.star2 = 10f;
		bChurchMission2.star1 = 7500f;
		bChurchMission2.line1 = "Church Track";
		bChurchMission2.opt1 = 1;
		bChurchMission2.opt2 = 100f;
		bChurchMission2.opt3 = 0.0f;
		// Church is the only second-pass mission paying 2500, the same amount the third pass
		// starts with.
		bChurchMission2.coin = 2500;
		bChurchMission2.traffic = false;
		Config.AllMissions.Add(bChurchMission2);

		/* *************** 
		 * 					 
		 * Third missions
		 * 
 		* ***************
		*/

		// Docker track
		// Objectif 1
		OneMission DockerMission3 = new OneMission();
		// The third pass starts at Id 17 with the same track order and spotIds, so Id k+16 matches
		// Id k. opt2 values are copied unchanged from the second pass.
		DockerMission3.Id = 17;
		DockerMission3.spotId = 1;
		DockerMission3.Type = 47;
		DockerMission3.star3 = 20f;
		DockerMission3.star2 = 10f;
		DockerMission3.star1 = 6900f;
		DockerMission3.line1 = "Docker Track";
		DockerMission3.opt1 = 1;
		DockerMission3.opt2 = 65f;
		// opt3 is 1 for all eight third-pass missions, against 0 in the first two passes. The int
		// literal is widened to float, so this stores 1.0f.
		DockerMission3.opt3 = 1;
		DockerMission3.coin = 2500;
		Config.AllMissions.Add(DockerMission3);

		// Home track 
		// Objectif 2
		OneMission HomeMission3 = new OneMission();
		HomeMission3.Id = 18;
		HomeMission3.spotId = 6;
		HomeMission3.Type = 47;
		HomeMission3.star3 = 20f;
		HomeMission3.star2 = 10f;
		HomeMission3.star1 = 10900f;
		HomeMission3.line1 = "Home Track";
		HomeMission3.opt1 = 1;
		HomeMission3.opt2 = 100f;
		HomeMission3.opt3 = 1;
		HomeMission3.coin = 2500;
		HomeMission3.traffic = false;
		Config.AllMissions.Add(HomeMission3);

		// Foret track
		// Objectif 2
		OneMission ForestMission3 = new OneMission();
		ForestMission3.Id = 19;
		ForestMission3.spotId = 7;
		ForestMission3.Type = 47;
		ForestMission3.star3 = 20f;
		ForestMission3.star2 = 10f;
		ForestMission3.star1 = 10300f;
		ForestMission3.line1 = "Forest Track";
		ForestMission3.opt1 = 1;
		ForestMission3.opt2 = 110f;
		ForestMission3.opt3 = 1;
		ForestMission3.coin = 2500;
		ForestMission3.traffic = false;
		Config.AllMissions.Add(ForestMission3);

		// Montagne track
		// Objectif 1
		OneMission MountainMission3 = new OneMission();
		MountainMission3.Id = 20;
		MountainMission3.spotId = 3;
		MountainMission3.Type = 47;
		MountainMission3.star3 = 20f;
		MountainMission3.star2 = 10f;
		MountainMission3.star1 = 18100f;
		MountainMission3.line1 = "Mountain Track";
		MountainMission3.opt1 = 1;
		MountainMission3.opt2 = 120f;
		MountainMission3.opt3 = 1;
		MountainMission3.coin = 2500;
		Config.AllMissions.Add(MountainMission3);

		// Parking track
		// Objectif 1
		OneMission ParkingMission3 = new OneMission();
		ParkingMission3.Id = 21;
		ParkingMission3.spotId = 4;
		ParkingMission3.Type = 47;
		ParkingMission3.star3 = 20f;
		ParkingMission3.star2 = 10f;
		ParkingMission3.star1 = 9300f;
		ParkingMission3.line1 = "Parking Track";
		ParkingMission3.opt1 = 1;
		ParkingMission3.opt2 = 95f;
		ParkingMission3.opt3 = 1;
		// From Parking onward, this pass pays 3500. The first four tracks pay 2500.
		ParkingMission3.coin = 3500;
		Config.AllMissions.Add(ParkingMission3);

		// Speed track
		// Objectif 1
		OneMission SpeedMission3 = new OneMission();
		SpeedMission3.Id = 22;
		SpeedMission3.spotId = 2;
		SpeedMission3.Type = 47;
		SpeedMission3.star3 = 20f;
		SpeedMission3.star2 = 10f;
		SpeedMission3.star1 = 18700f;
		SpeedMission3.line1 = "Speed Track";
		SpeedMission3.opt1 = 1;
		SpeedMission3.opt2 = 150f;
		SpeedMission3.opt3 = 1;
		SpeedMission3.coin = 3500;
		Config.AllMissions.Add(SpeedMission3);

		// Bridge track
		// Objectif 3
		OneMission BridgeMission3 = new OneMission();
		BridgeMission3.Id = 23;
		BridgeMission3.spotId = 8;
		BridgeMission3.Type = 47;
		BridgeMission3.star3 = 20f;
		BridgeMission3.star2 = 10f;
		BridgeMission3.star1 = 14300f;
		BridgeMission3.line1 = "Bridge Track";
		BridgeMission3.opt1 = 1;
		BridgeMission3.opt2 = 145f;
		BridgeMission3.opt3 = 1;
		BridgeMission3.coin = 3500;
		BridgeMission3.traffic = false;
		Config.AllMissions.Add(BridgeMission3);

		// Church track
		// Objectif 1
		OneMission ChurchMission3 = new OneMission();
		ChurchMission3.Id = 24;
		ChurchMission3.spotId = 5;
		ChurchMission3.Type = 47;
		ChurchMission3.star3 = 20f;
		ChurchMission3.star2 = 10f;
		ChurchMission3.star1 = 11800f;
		ChurchMission3.line1 = "Church Track";
		ChurchMission3.opt1 = 1;
		ChurchMission3.opt2 = 100f;
		ChurchMission3.opt3 = 1;
		ChurchMission3.coin = 3500;
		ChurchMission3.traffic = false;
		// Church is added last, so when the list started empty or null it now holds exactly 24
		// entries, ending with Id 24.
		Config.AllMissions.Add(ChurchMission3);

	}
}
