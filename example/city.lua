-- The home city part's jobs from Lua (dotnet run --project example -- example/city.lua).

-- Hero heads: on the battle map the head is spawned hidden, shown for a hero and given a state.
CS.Loading.IsCity = false
local icons = CS.HeroIconMgr.getInstance()
icons:Init()
icons:ShowHeroIcon(2)
icons:SetHeroHeadState(CS.InvokeLua.Instance:GetLuaConst("SA_HeroHeadAnimState.Self_Cast_Skill"))
local head = CS.UnityEngine.Object.FindObjectOfType(typeof(CS.HeroHead))
print("hero head 2 shown: " .. tostring(head.heroHeads[1].activeSelf) .. ", head 1 shown: " .. tostring(head.heroHeads[0].activeSelf))
icons:HideHeroIcon()
CS.Loading.IsCity = true
