// The host's part for the home city's stages: what the missing art's prefabs carry (children,
// components and their settings), as the prefab files in the bundles would hold them.
using UnityEngine;

namespace Example
{
    public static class CityPrefabs
    {
        public static void Register()
        {
            RegisterCityPops();
            PrefabContents.Register("GachaShowStage", FillGachaShowStage);
            PrefabContents.Register("shiyanshicell", FillGachaCell);
            PrefabContents.Register("MainShip_1", FillMainShip);
            PrefabContents.Register("HeroShow", FillHeroShow);
            for (int id = 1000001; id <= 1000003; id++)
            {
                PrefabContents.Register("Pet_" + id, FillPet);
            }
            PrefabContents.Register("Hero_3001", FillHero);
            PrefabContents.Register("Weapon_1_3", FillWeapon);
            PrefabContents.Register("Weapon_1_3_1", FillWeapon);
            PrefabContents.Register("HeroHead", FillHeroHead);
            PrefabContents.Register("Building1001_new", FillBuilding);
            PrefabContents.Register("Building1020_new", FillBuilding);
            PrefabContents.Register("Building1019_new", FillBuilding);
            PrefabContents.Register("Building1021_new", FillOnlineRewards);
            PrefabContents.Register("building_am", FillBuildingAnim);
            PrefabContents.Register("CityTiles", FillCityTiles);
            PrefabContents.Register("PetShowStage", FillPetShowStage);
            PrefabContents.Register("Pet_High_1000001", FillPetHigh);
            PrefabContents.Register("PetFood", FillPetFood);
            PrefabContents.Register("EatApple", FillEatApple);
            PrefabContents.Register("PetFeedAddExpEFXMain", FillPetFeedEFX);
            PrefabContents.Register("DebugUI", root => root.AddComponent<DebugUI>());
            PrefabContents.Register("Basetile_S", FillBuildingBase);
            PrefabContents.Register("Basetile_M", FillBuildingBase);
            PrefabContents.Register("Basetile_L", FillBuildingBase);
            PrefabContents.Register("Bird", root => root.AddComponent<CityBirdMove>());
            PrefabContents.Register("CityDog", FillCityDog);
        }

        /// <summary>
        /// The pops over city buildings, pets, the pet hall and the chapter portal ("UICity" + the tip's key1 + "Pop"),
        /// the collect pops, and a discarded tower's damage model and effect.
        /// </summary>
        static void RegisterCityPops()
        {
            foreach (string key in new[] { "Mission", "Building", "RepairEFX", "ScoutBuilding", "BattleChapter" })
            {
                PrefabContents.Register("UICity" + key + "Pop", root => root.AddComponent<UICityPopBase>());
            }
            PrefabContents.Register("UICityHelpPop", root => root.AddComponent<UICityAllianceHelp>().numText = PopText(root, "Num"));
            PrefabContents.Register("UICityPetPop", root => FillPetInfoPop(root));
            PrefabContents.Register("UICityPetBuildPop", FillPetBuildPop);
            PrefabContents.Register("UICityCollectResPop", FillCollectResPop);
            PrefabContents.Register("UICityCollectShipPop", FillCollectShipPop);
            PrefabContents.Register("CityTowerDamage", FillBuildingBase);
            PrefabContents.Register("CityTowerDamageEfx", root => root.AddComponent<ParticleSystem>());
        }

        static UnityEngine.UI.Text PopText(GameObject parent, string name)
        {
            return Child(parent, name, Vector3.zero).AddComponent<UnityEngine.UI.Text>();
        }

        static UnityEngine.UI.Image PopImage(GameObject parent, string name)
        {
            return Child(parent, name, Vector3.zero).AddComponent<UnityEngine.UI.Image>();
        }

        /// <summary>
        /// A pet pop: the out pets' logo (cycled through the pets' ids) and their state's logo.
        /// </summary>
        static UICityPetInfoPop FillPetInfoPop(GameObject root)
        {
            UICityPetInfoPop pop = root.AddComponent<UICityPetInfoPop>();
            pop.PetLogo = PopImage(root, "PetLogo");
            pop.PetStateLogo = PopImage(root, "PetStateLogo");
            pop.petIDs = new string[0];
            return pop;
        }

        /// <summary>
        /// The pet hall's pop: its pets-out part (a pet pop) and its pets-at-home part.
        /// </summary>
        static void FillPetBuildPop(GameObject root)
        {
            UICityPetBuildPop pop = root.AddComponent<UICityPetBuildPop>();
            pop.petOut = FillPetInfoPop(Child(root, "PetOut", Vector3.zero));
            pop.petHome = Child(root, "PetHome", Vector3.zero).AddComponent<UICityPopBase>();
        }

        /// <summary>
        /// A collect pop's parts: the bubble (hidden until shown) with its background, logo and amount, the burst,
        /// and the collider a tap hits.
        /// </summary>
        static void FillCollectParts(GameObject root, out GameObject pop, out UnityEngine.UI.Image logo, out UnityEngine.UI.Image bg, out UnityEngine.UI.Text num, out GameObject boom)
        {
            pop = Child(root, "Pop", Vector3.zero);
            bg = PopImage(pop, "PopBg");
            logo = PopImage(pop, "PopLogo");
            num = PopText(pop, "NumText");
            pop.SetActive(false);
            boom = Child(root, "Boom", Vector3.zero);
            root.AddComponent<BoxCollider>();
        }

        static void FillCollectResPop(GameObject root)
        {
            UICityPopCityRes pop = root.AddComponent<UICityPopCityRes>();
            FillCollectParts(root, out pop.Pop, out pop.PopLogo, out pop.PopBg, out pop.NumText, out pop.Boom);
        }

        static void FillCollectShipPop(GameObject root)
        {
            UICityPopCollectShip pop = root.AddComponent<UICityPopCollectShip>();
            FillCollectParts(root, out pop.Pop, out pop.PopLogo, out pop.PopBg, out pop.NumText, out pop.Boom);
        }

        static GameObject Child(GameObject parent, string name, Vector3 localPos)
        {
            GameObject child = PrefabContents.AddChild(parent, name);
            child.transform.localPosition = localPos;
            return child;
        }

        static GameObject Art(GameObject parent, string name, Vector3 localPos)
        {
            GameObject child = Child(parent, name, localPos);
            child.AddComponent<MeshFilter>();
            MeshRenderer r = child.AddComponent<MeshRenderer>();
            r.sharedMaterial = new Material(Shader.Find("Standard"));
            r.sharedMaterial.name = name;
            return child;
        }

        /// <summary>
        /// The gacha stage: the stage camera zooming onto the cell, the floating embryo, the
        /// officer and Halloween stands and the three backgrounds.
        /// </summary>
        static void FillGachaShowStage(GameObject root)
        {
            GameObject aspect = Child(root, "AspectRoot", Vector3.zero);
            GameObject cam = Child(root, "StageCamera", new Vector3(0, 1, -5));
            cam.AddComponent<Camera>();
            GameObject cell = Child(root, "Cell", new Vector3(0, 1, -1));
            GameObject zoomGo = Child(root, "CameraZoom", Vector3.zero);
            GachaCameraZoom zoom = zoomGo.AddComponent<GachaCameraZoom>();
            zoom.camera = cam.transform;
            zoom.cell = cell.transform;
            zoom.duration = 1f;
            zoom.floatCurve_Halloween = AnimationCurve.Linear(0, 0, 1, 1);

            GachaStage stage = root.AddComponent<GachaStage>();
            stage.aspectRoot = aspect.transform;
            stage.stageCamera = cam.GetComponent<Camera>();
            stage.cameraZoom = zoom;
            stage.glass = Art(aspect, "glass", Vector3.zero);
            stage.embryo = Art(aspect, "embryo", new Vector3(0, 0.5f, 0));
            stage.peiyangmi = Art(aspect, "peiyangmi", Vector3.zero);
            stage.background = Art(root, "background", new Vector3(0, 0, 5));
            stage.background2 = Art(root, "background2", new Vector3(0, 0, 5));
            stage.background3 = Art(root, "background3", new Vector3(0, 0, 5));
            stage.adjutant = Art(aspect, "adjutant", new Vector3(0, 0.5f, 0));
            stage.floatCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.05f), new Keyframe(1, 0));
            stage.floatCurve_Halloween = stage.floatCurve;
            stage.dissolveDuration = 1f;
            stage.floatPeriod = 1f;
            stage.officerTran = Child(aspect, "OfficerPos", new Vector3(0, 0.2f, 0)).transform;
            stage.halloweenTran = Child(root, "HalloweenPos", new Vector3(0, 0.2f, 0)).transform;
            stage.halloweenBox = Art(root, "HalloweenBox", Vector3.zero).transform;
        }

        /// <summary>
        /// The draw's cell: its Animator plays "cell_04 0", whose events call the listener.
        /// </summary>
        static void FillGachaCell(GameObject root)
        {
            root.AddComponent<Animator>();
            GachaEventListener listener = root.AddComponent<GachaEventListener>();
            GameObject cam = Child(root, "CellCamera", new Vector3(0, 0, -2));
            listener.camera = cam.AddComponent<Camera>();
            listener.camera.enabled = false;
            listener.bloom = cam.AddComponent<BGFXBloom>();
            listener.bloom.enabled = false;
            GameObject fx = Child(root, "fx_0", Vector3.zero);
            fx.AddComponent<ParticleSystem>();
            listener.particleObj = new GameObject[] { fx };
        }

        /// <summary>
        /// A main ship: its equipment sockets, one attach node per equipment piece.
        /// </summary>
        static void FillMainShip(GameObject root)
        {
            Art(root, "hull", Vector3.zero);
            MainShipEquipSocket socket = root.AddComponent<MainShipEquipSocket>();
            socket.partNodes = new MSEquipPartNodes();
            for (int i = 0; i < socket.partNodes.Value.Length; i++)
            {
                socket.partNodes.Value[i] = Child(root, "Node_" + i, new Vector3(0, 0.1f, 0.2f * i - 0.8f)).transform;
            }
            FillMainShipAnim(root);
        }

        /// <summary>
        /// An equipment piece: its Animator's first state "fire" turns on the muzzle particles.
        /// </summary>
        static void FillWeapon(GameObject root)
        {
            Art(root, "barrel", Vector3.zero);
            AnimationClip fire = new AnimationClip();
            fire.name = "fire";
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.animationClips = new AnimationClip[] { fire };
            root.AddComponent<Animator>().runtimeAnimatorController = controller;

            GameObject fx = Child(root, "fx_fire", new Vector3(0, 0, 0.1f));
            MainShipEquipParticle particle = fx.AddComponent<MainShipEquipParticle>();
            particle.particles = new System.Collections.Generic.List<ParticleSystem> { fx.AddComponent<ParticleSystem>() };
            MainShipEquipAnim anim = root.AddComponent<MainShipEquipAnim>();
            anim.names = new System.Collections.Generic.List<string> { "fire" };
            anim.particles = new System.Collections.Generic.List<MainShipEquipParticle> { particle };
        }

        /// <summary>
        /// The hero show stage: the heroes' root, the stand a hero moves through when switching,
        /// the background, and the stage's own clips (hide, unlock camera).
        /// </summary>
        static void FillHeroShow(GameObject root)
        {
            Child(root, "Heros", Vector3.zero);
            Child(root, "HeroPos", new Vector3(0, 0, -0.5f));
            Animation clips = root.AddComponent<Animation>();
            AnimationClip hide = new AnimationClip();
            hide.name = "HeroSwitchHideByOrder";
            clips.AddClip(hide, hide.name);
            // The unlock camera clip of hero 3001 (the example's hero): its events tell the stage
            // (and through it Lua) where the unlock is, the last one shows the background again.
            AnimationClip unlock = new AnimationClip();
            unlock.name = "camera_hero_3001";
            unlock.length = 4f;
            string[] steps = { "OnUnlockCameraAnimStart", "OnUnlockCameraAnimShowEnd", "OnUnlockCameraAnimHideStart", "OnUnlockCameraAnimEnd", "PlayUnlockAnimEnd" };
            for (int i = 0; i < steps.Length; i++)
            {
                unlock.AddEvent(new UnityEngine.AnimationEvent { time = i, functionName = steps[i] });
            }
            clips.AddClip(unlock, unlock.name);
            NewHeroShow show = root.AddComponent<NewHeroShow>();
            show.m_background = Art(root, "Background", new Vector3(0, 0, 3));
        }

        /// <summary>
        /// A hero model: its Animator (idle variants picked by the "random" parameter), its blob
        /// shadow and its animation-event receiver.
        /// </summary>
        static void FillHero(GameObject root)
        {
            Art(root, "body", Vector3.zero);
            Art(root, "character_shadow", Vector3.zero);
            root.AddComponent<Animator>();
            root.AddComponent<HeroEvent>();
        }

        static readonly string[] k_petAnims = { "idle", "movef", "moveEnd", "rotate", "rotatef", "hungry", "fly_begin", "fly", "fly_end" };

        /// <summary>
        /// A pet: its model and its egg, its sound sources, and its animation clips (each state
        /// name plays the clip of the same name).
        /// </summary>
        static void FillPet(GameObject root)
        {
            PetBase pet = root.AddComponent<PetBase>();
            pet.petFbx = Art(root, "fbx", Vector3.zero).transform;
            pet.egg = Art(root, "egg", Vector3.zero).transform;
            pet.egg_opens = new GameObject[0];
            pet.allShadows = new Transform[] { Art(root, "shadow", Vector3.zero).transform };
            pet.allParticles = new Transform[0];
            pet.animsName = k_petAnims;
            pet.clipNames = k_petAnims;
            pet.m_radius = 0.02f;

            Animation animation = root.AddComponent<Animation>();
            foreach (string name in k_petAnims)
            {
                AnimationClip clip = new AnimationClip();
                clip.name = name;
                animation.AddClip(clip, name);
            }

            GameObject voice = Child(root, "sound", Vector3.zero);
            PetSound sound = voice.AddComponent<PetSound>();
            sound.SFXSounds = new AudioSource[] { voice.AddComponent<AudioSource>() };
            sound.VOSounds = new AudioSource[] { voice.AddComponent<AudioSource>() };
            pet.petSound = sound;
        }

        /// <summary>
        /// The battle's hero head: its own camera looking at the head meshes, one head per hero
        /// (each with its animator and state control), the first shown by default.
        /// </summary>
        static void FillHeroHead(GameObject root)
        {
            HeroHead head = root.AddComponent<HeroHead>();
            GameObject cam = Child(root, "HeadCamera", new Vector3(0, 0, -2));
            head.relativeCam = cam.AddComponent<Camera>();
            head.heroCam = head.relativeCam;
            head.heroMesh = Child(root, "HeadMesh", Vector3.zero);
            head.heroHeads = new GameObject[2];
            for (int i = 0; i < head.heroHeads.Length; i++)
            {
                GameObject h = Art(head.heroMesh, "Head_" + i, Vector3.zero);
                GameObject face = Child(h, "face", Vector3.zero);
                HeroHeadControl control = face.AddComponent<HeroHeadControl>();
                control.animator = face.AddComponent<Animator>();
                h.SetActive(false);
                head.heroHeads[i] = h;
            }
            head.defaulthero = 0;
        }

        static Material Mat(string name)
        {
            Material m = new Material(Shader.Find("Standard"));
            m.name = name;
            return m;
        }

        /// <summary>
        /// A city building ("Building&lt;mainID&gt;_new"): its CityTileComponent with the selection
        /// materials, and under "BuildingParent" (the child scaled to the building size) the
        /// model "Building&lt;mainID&gt;_res".
        /// </summary>
        internal static void FillBuilding(GameObject root)
        {
            string mainID = root.name.Substring("Building".Length, root.name.Length - "Building".Length - "_new".Length);
            GameObject parent = Child(root, "BuildingParent", Vector3.zero);
            Art(parent, "Building" + mainID + "_res", Vector3.zero);
            CityTileComponent building = root.AddComponent<CityTileComponent>();
            building.m_base_buildingNoZTest = Mat("building_noztest");
            building.m_base_buildingSelectEffect = Mat("building_select");
            building.m_base_buildingSelectEffectHover = Mat("building_select_hover");
            building.m_base_buildingOrnamentNoZTest = building.m_base_buildingNoZTest;
            building.m_base_buildingOrnamentSelectEffect = building.m_base_buildingSelectEffect;
            building.m_base_buildingOrnamentSelectEffectHover = building.m_base_buildingSelectEffectHover;
        }

        /// <summary>
        /// The online-rewards building: under BuildingParent the falling box, hidden until it drops;
        /// its Animator's drop clip ends by landing the box on the building.
        /// </summary>
        static void FillOnlineRewards(GameObject root)
        {
            FillBuilding(root);
            GameObject box = Art(root.transform.FindChild("BuildingParent").gameObject, "onlineRewardsBox_air", new Vector3(0, 0.2f, 0));
            AnimationClip drop = new AnimationClip();
            drop.name = "onlineRewardsBox_air";
            drop.length = 1f;
            drop.AddEvent(new UnityEngine.AnimationEvent { time = drop.length, functionName = "OnOnlineBoxAirAnimationEnd" });
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.animationClips = new AnimationClip[] { drop };
            box.AddComponent<Animator>().runtimeAnimatorController = controller;
            box.AddComponent<OnlineBoxAirAnimCallBack>();
            box.SetActive(false);
        }

        /// <summary>
        /// A building's work animation (shown while it builds or upgrades): its materials, and the
        /// animated part whose child plays the UV frames.
        /// </summary>
        static void FillBuildingAnim(GameObject root)
        {
            BuildingAnim anim = root.AddComponent<BuildingAnim>();
            anim.m_buildingNoZTest = Mat("building_am_noztest");
            anim.m_buildingSelectEffect = Mat("building_am_select");
            anim.m_buildingSelectEffectHover = Mat("building_am_select_hover");
            GameObject part = Art(root, "am", Vector3.zero);
            Art(part, "am_uv", Vector3.zero).AddComponent<MapBattleBoatUVAnim>();
        }

        /// <summary>
        /// The ground plate under a building, by footprint size.
        /// </summary>
        static void FillBuildingBase(GameObject root)
        {
            root.AddComponent<MeshFilter>();
            root.AddComponent<MeshRenderer>().sharedMaterial = Mat(root.name);
        }

        /// <summary>
        /// The city's tile markers ("CityTiles"): the 40 x 40 tile quads in row order, each showing
        /// its state (free, hold, conflict, has building) by material.
        /// </summary>
        static void FillCityTiles(GameObject root)
        {
            Material[] states = { Mat("tile_free"), Mat("tile_hold"), Mat("tile_conflict"), Mat("tile_hasBuilding") };
            for (int i = 0; i < CityTileConfig.CityTileAmountPerLine * CityTileConfig.CityTileAmountPerRow; i++)
            {
                GameObject tile = PrefabContents.AddChild(root, "Tile_" + i);
                tile.AddComponent<MeshFilter>();
                tile.AddComponent<MeshRenderer>().sharedMaterial = states[0];
                tile.AddComponent<CityTileChangeMat>().m_stateMaterials = states;
            }
        }

        /// <summary>
        /// One-second clips by name; the idle ones loop.
        /// </summary>
        static Animation Clips(GameObject root, params string[] names)
        {
            Animation animation = root.AddComponent<Animation>();
            foreach (string name in names)
            {
                AnimationClip clip = new AnimationClip();
                clip.name = name;
                clip.length = 1f;
                clip.wrapMode = name.EndsWith("idle") ? WrapMode.Loop : WrapMode.Once;
                animation.AddClip(clip, name);
            }
            return animation;
        }

        /// <summary>
        /// The pet close-up stage: its camera, the root the pet model goes under, the point food
        /// is thrown from, the background and the feed effects' canvas.
        /// </summary>
        static void FillPetShowStage(GameObject root)
        {
            PetShowStage stage = root.AddComponent<PetShowStage>();
            GameObject cam = Child(root, "PetCamera", new Vector3(0, 0.05f, -0.3f));
            stage.m_petCamera = cam.AddComponent<Camera>();
            cam.AddComponent<AudioListener>();
            stage.m_petRoot = Child(root, "PetRoot", Vector3.zero).transform;
            stage.m_foodPoint = Child(root, "FoodPoint", new Vector3(0, 0.02f, -0.2f)).transform;
            stage.m_bg = Art(root, "bg", new Vector3(0, 0, 0.1f));
            stage.m_canvas = Child(root, "Canvas", Vector3.zero);
            stage.m_feedExcellentEFX = Child(stage.m_canvas, "FeedExcellent", Vector3.zero);
            FillPetFeedEFX(stage.m_feedExcellentEFX);
            stage.m_feedExcellentEFX.SetActive(false);
            stage.m_feedLevelUpEFX = Child(stage.m_canvas, "FeedLevelUp", Vector3.zero);
            stage.m_feedLevelUpEFX.SetActive(false);
        }

        static readonly string[] k_petHighAnims = { "hello", "idle", "touch", "hungry", "hungry_idle", "eat_start", "eat_idle", "eat_end", "idle_eat_start", "idle_eat_idle", "idle_eat_end", "birth" };

        /// <summary>
        /// A pet's close-up model: its clips (state name = clip name), the hand the eaten apple
        /// sits in and the points thrown food flies to (sitting up, or lying hungry).
        /// </summary>
        static void FillPetHigh(GameObject root)
        {
            Art(root, "fbx", Vector3.zero);
            PetHighBase pet = root.AddComponent<PetHighBase>();
            pet.m_eatHand = Child(root, "hand", new Vector3(0.01f, 0.03f, -0.01f)).transform;
            pet.m_throwPoint = Child(root, "throw", new Vector3(0, 0.04f, -0.02f)).transform;
            pet.m_throwPointHungry = Child(root, "throw_hungry", new Vector3(0, 0.01f, -0.03f)).transform;
            pet.clipNames = k_petHighAnims;
            pet.animsName = k_petHighAnims;
            pet.allParticles = new Transform[0];
            pet.allEatApple = new GameObject[3];
            FillPetEvents(root, Clips(root, k_petHighAnims));
            GameObject voice = Child(root, "sound", Vector3.zero);
            PetSound sound = voice.AddComponent<PetSound>();
            sound.SFXSounds = new AudioSource[] { voice.AddComponent<AudioSource>() };
            sound.VOSounds = new AudioSource[] { voice.AddComponent<AudioSource>() };
            pet.petSound = sound;
        }

        /// <summary>
        /// A thrown apple (pooled): green for a friend's feeding, red for the owner's; it flies to
        /// the pet in timeCount seconds.
        /// </summary>
        static void FillPetFood(GameObject root)
        {
            PetFood food = root.AddComponent<PetFood>();
            food.greenApple = Art(root, "green", Vector3.zero);
            food.redApple = Art(root, "red", Vector3.zero);
            PetFoodMove move = root.AddComponent<PetFoodMove>();
            move.m_pf = food;
            move.timeCount = 0.5f;
            Clips(root, "3DPetThrowOut");
        }

        /// <summary>
        /// The experience popup of a feeding: its text shows the amount.
        /// </summary>
        static void FillPetFeedEFX(GameObject root)
        {
            GameObject text = Child(root, "Text", Vector3.zero);
            text.AddComponent<UnityEngine.UI.Text>();
            root.AddComponent<PetFeedEFX>().textObj = text;
            FeedPopupClip(text);
        }

        /// <summary>
        /// The apple being eaten in the pet's hand, both colours hidden until one is chosen.
        /// </summary>
        static void FillEatApple(GameObject root)
        {
            PetFoodEat eat = root.AddComponent<PetFoodEat>();
            eat.greenApple = Art(root, "green", Vector3.zero);
            eat.greenApple.SetActive(false);
            eat.redApple = Art(root, "red", Vector3.zero);
            eat.redApple.SetActive(false);
            Clips(root, "EatApple2");
        }

        /// <summary>
        /// A feed popup's text rises in its clip, whose end (PetFeedEFXText) takes the popup away.
        /// </summary>
        static void FeedPopupClip(GameObject text)
        {
            text.AddComponent<PetFeedEFXText>();
            AnimationClip rise = new AnimationClip();
            rise.name = "PetFeedEFXText";
            rise.length = 1f;
            rise.AddEvent(new UnityEngine.AnimationEvent { time = rise.length, functionName = "OnAnimationEnd" });
            text.AddComponent<Animation>().clip = rise;
        }

        // The dog's clips and the EDogAnim each one ends with (OnAnimEnd).
        static readonly string[] k_dogClips = { "Dog_idle", "Dog_idle1_start", "Dog_idle1_loop", "Dog_idle1_end", "Dog_idle2", "Dog_idle3", "Dog_idle4" };
        static readonly DogControl.EDogAnim[] k_dogClipEnds = { DogControl.EDogAnim.Idle, DogControl.EDogAnim.Action1_1, DogControl.EDogAnim.Action1_2, DogControl.EDogAnim.Action1_3, DogControl.EDogAnim.Action2, DogControl.EDogAnim.Action3, DogControl.EDogAnim.Action4 };

        /// <summary>
        /// The dog of a dog nest (pooled): its clips, each telling DogControl at its end which it
        /// was, so the next follows; the first action loops twice.
        /// </summary>
        static void FillCityDog(GameObject root)
        {
            Art(root, "dog", Vector3.zero);
            Animation animation = Clips(root, k_dogClips);
            for (int i = 0; i < k_dogClips.Length; i++)
            {
                AnimationClip clip = animation.GetClip(k_dogClips[i]);
                clip.AddEvent(new UnityEngine.AnimationEvent { time = clip.length, functionName = "OnAnimEnd", intParameter = (int)k_dogClipEnds[i] });
            }
            root.AddComponent<DogControl>().timeAction1 = 2;
        }

        /// <summary>
        /// The close-up pet's eating particles (fed as usual, fed while hungry), shown by the
        /// event of its eating clips.
        /// </summary>
        static void FillPetEvents(GameObject root, Animation clips)
        {
            PetEvents events = root.AddComponent<PetEvents>();
            events.EatingParticles = new Transform[2];
            for (int i = 0; i < events.EatingParticles.Length; i++)
            {
                GameObject fx = Child(root, "EatingFX_" + i, new Vector3(0, 0.03f, -0.01f));
                fx.AddComponent<ParticleSystem>();
                fx.SetActive(false);
                events.EatingParticles[i] = fx.transform;
            }
            foreach (string name in new[] { "eat_start", "idle_eat_start" })
            {
                clips.GetClip(name).AddEvent(new UnityEngine.AnimationEvent { time = 0.5f, functionName = "ShowFeedParticle" });
            }
        }

        /// <summary>
        /// The main ship's show model: its Animator (first state "idle") and the particles that
        /// state turns on.
        /// </summary>
        static void FillMainShipAnim(GameObject root)
        {
            AnimationClip idle = new AnimationClip();
            idle.name = "idle";
            idle.wrapMode = WrapMode.Loop;
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.animationClips = new AnimationClip[] { idle };
            root.AddComponent<Animator>().runtimeAnimatorController = controller;
            GameObject fx = Child(root, "fx_idle", Vector3.zero);
            MainShipParticle particle = fx.AddComponent<MainShipParticle>();
            particle.particles = new System.Collections.Generic.List<ParticleSystem> { fx.AddComponent<ParticleSystem>() };
            MainShipAnim anim = root.AddComponent<MainShipAnim>();
            anim.names = new System.Collections.Generic.List<string> { idle.name };
            anim.particles = new System.Collections.Generic.List<MainShipParticle> { particle };
        }
    }
}
