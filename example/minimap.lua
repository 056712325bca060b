-- The minimap part's jobs from Lua: the server-selection map (blocks, the server-info request, a selection)
-- and the view requests the ocean and the minimap send when the camera moves.

function LuaSendServerInfoReq(ids)
    local t = {}
    for i = 1, #ids do t[#t + 1] = ids[i] end
    print("server infos asked for: " .. table.concat(t, ","))
end
function LuaUpdateWorldMapView(x, y) print("world map view: " .. x .. "," .. y) end
function LuaUpdateMiniMapView(x, y, flod) print("minimap view: " .. x .. "," .. y .. " lod " .. flod) end

CS.ServerMapBridge.SetServerCount(20)
CS.ServerMapBridge.OpenServerMap()
CS.ServerMapBridge.SetMapSize(3)
CS.ServerMapBridge.SetViewSize(1)
CS.ServerMapBridge.SelectServer(17)
local map = CS.UnityEngine.GameObject.Find("ServerMap(Clone)")
local block = map:GetComponentInChildren(typeof(CS.ServerBlock))
print("block " .. block.blockID .. ", server 17 selected: " .. tostring(block.transform:Find("area_0_3") ~= nil))
CS.ServerMapBridge.CloseServerMap()

CS.CameraUtils.Instance:UpdateMiniMapBuffer(CS.CameraUtils.Instance.CameraCtr)
