/*
 * Editor-time component that rebuilds the models shown for one island slot from that slot's
 * attributes. SetPoint stores the attributes and removes the first child. It then loads prefabs
 * through PrefabManager according to the slot type and places instances under this object at the
 * offsets held in the attributes. City slots get a trigger marker plus port, shipyard, pet habitat
 * and flag models; building and resource slots get one model each. Before each instance is added,
 * any earlier copy with the same name is removed, so calling SetPoint again replaces what the last
 * call placed instead of stacking copies.
 */
using MapEditor;
using UnityEngine;

[ExecuteInEditMode]
public class IslandPoint : MonoBehaviour
{
    /// <summary>
    /// Attributes from the last SetPoint call; GetPointAtt returns them.
    /// </summary>
    private MapEditor.SlotAtt att;
    private Color color = Color.grey;

    public void SetPoint(MapEditor.SlotAtt att)
    {
        this.att = att;

        // Only the first child goes here. The other children are found and replaced by name
        // further down.
        if (transform.childCount > 0)
        {
            Transform child = transform.GetChild(0);
            DestroyImmediate(child.gameObject);
        }
        GameObject building = null;
        GameObject build = null;
        GameObject ports = null;
        GameObject vocancychurch = null;
        GameObject flags = null;
        GameObject shipyard = null;
        GameObject point = null;
        GameObject res = null;
        // Set only for resource slots, to the instance that the rotation block at the end turns.
        Transform placed = null;

        if (this.att.type == MapEditor.IslandSlotType.City)
        {
            building = PrefabManager.Instance.GetPefab("islandres", "IslandCitySlot") as GameObject;
            ports = PrefabManager.Instance.GetPefab("Port", "CityPort") as GameObject;
            shipyard = PrefabManager.Instance.GetPefab("Port", "CityShipyard") as GameObject;
            vocancychurch = PrefabManager.Instance.GetPefab("Pet", "PetHabitat") as GameObject;
            flags = PrefabManager.Instance.GetPefab("Flag", "CityFlag") as GameObject;
            // Empty object that becomes the trigger marker configured below.
            point = new GameObject();
        }
        else if (this.att.type == MapEditor.IslandSlotType.Building01 || this.att.type == MapEditor.IslandSlotType.Building02 || this.att.type == MapEditor.IslandSlotType.Building03)
        {
            // Turns the slot type into a three-digit suffix. If Building01 has the value 10, this
            // gives "001" and the prefab name IslandBuilding001.
            var index = ((int)this.att.type - 10 + 1).ToString("D3");

            build = PrefabManager.Instance.GetPefab("islandres", "IslandBuilding" + index) as GameObject;
            point = new GameObject();
        }
        else if (this.att.type == MapEditor.IslandSlotType.Res01 || this.att.type == MapEditor.IslandSlotType.Res02 || this.att.type == MapEditor.IslandSlotType.Res03)
        {
            // Same suffix scheme as buildings, offset by 30 instead of 10.
            var index = ((int)this.att.type - 30 + 1).ToString("D3");
            building = PrefabManager.Instance.GetPefab("islandres", "IslandRes" + index) as GameObject;
            // The same prefab is loaded into both building and res. Only res is instantiated;
            // the res instance is what the rotation at the end turns.
            res = PrefabManager.Instance.GetPefab("islandres", "IslandRes" + index) as GameObject;
        }
        else
        {
            building = PrefabManager.Instance.GetPefab("islandres", "IslandUnknow") as GameObject;
        }
        // The marker name includes this object's name. That lets the lookup below remove the
        // marker left by a previous call before a new one is added.
        string bigObject = "bigObject" + gameObject.name;
        if (gameObject.transform.FindChild(bigObject) != null)
        {
            DestroyImmediate(gameObject.transform.FindChild(bigObject).gameObject);
        }
        if (point != null)
        {
            point.transform.parent = gameObject.transform;
            point.name = bigObject;
            point.layer = LayerMask.NameToLayer("BigObject");
            point.transform.localPosition = new Vector3(0, 0, 0);
            // A kinematic, gravity-free, fully frozen body keeps the marker from moving under
            // physics, while its trigger collider can still report overlaps.
            Rigidbody rigit = point.AddComponent<Rigidbody>();
            rigit.isKinematic = true;
            rigit.useGravity = false;
            rigit.constraints = RigidbodyConstraints.FreezeAll;
            BoxCollider collider = point.gameObject.AddComponent<BoxCollider>();
            collider.isTrigger = true;
            // The trigger is a flat 1 x 0.1 x 1 box centred on showPoint in X and Z, at the
            // marker's own height.
            collider.center = new Vector3(att.showPoint.x, 0, att.showPoint.z);
            collider.size = new Vector3(1, 0.1f, 1);
        }

        if (ports != null)
        {
            string portName = ports.name + gameObject.name;

            if (gameObject.transform.FindChild(portName) != null)
            {
                DestroyImmediate(gameObject.transform.FindChild(portName).gameObject);
            }

            ports = Instantiate(ports) as GameObject;
            ports.name = portName;
            ports.transform.parent = gameObject.transform;
            // Y is the negative of the island's world height, and each dock child below is raised
            // by the same amount. With the island at world Y 2 and no scale on the way, the port
            // root lands at Y 0 and each dock at Y 2.
            ports.transform.localPosition = new Vector3(this.att.portPoint.x, -transform.position.y, this.att.portPoint.z);
            // The port prefab must have an FBX child holding matou1 to matou4. A missing one
            // yields null, and the calls that follow throw.
            Transform fbx = ports.transform.FindChild("FBX");
            fbx.FindChild("matou1").gameObject.transform.localPosition = new Vector3(0, transform.position.y, 0);
            fbx.FindChild("matou2").gameObject.transform.localPosition = new Vector3(0, transform.position.y, 0);
            fbx.FindChild("matou3").gameObject.transform.localPosition = new Vector3(0, transform.position.y, 0);
            fbx.FindChild("matou4").gameObject.transform.localPosition = new Vector3(0, transform.position.y, 0);

            // At most one dock variant is active: D180 shows matou1, D90 matou2, D360 matou3 and
            // D270 matou4. Any other direction leaves all four off.
            fbx.FindChild("matou1").gameObject.SetActive(att.dir == MapEditor.IslandSlotDir.D180);
            fbx.FindChild("matou2").gameObject.SetActive(att.dir == MapEditor.IslandSlotDir.D90);
            fbx.FindChild("matou3").gameObject.SetActive(att.dir == MapEditor.IslandSlotDir.D360);
            fbx.FindChild("matou4").gameObject.SetActive(att.dir == MapEditor.IslandSlotDir.D270);
            // D90 keeps the prefab's own rotation. Each further quarter turn subtracts 90 degrees
            // about Y, so D360 becomes -270.
            if (this.att.dir == MapEditor.IslandSlotDir.D180)
            {
                ports.transform.localEulerAngles = new Vector3(0, -90, 0);
            }
            else if (this.att.dir == MapEditor.IslandSlotDir.D270)
            {
                ports.transform.localEulerAngles = new Vector3(0, -180, 0);
            }
            else if (this.att.dir == MapEditor.IslandSlotDir.D360)
            {
                ports.transform.localEulerAngles = new Vector3(0, -270, 0);
            }
        }
        if (vocancychurch != null)
        {
            // Same replace-by-name steps as the port: remove the copy named prefab name plus this
            // object's name, then place a fresh instance.
            string portName = vocancychurch.name + gameObject.name;

            if (gameObject.transform.FindChild(portName) != null)
            {
                DestroyImmediate(gameObject.transform.FindChild(portName).gameObject);
            }
            vocancychurch = Instantiate(vocancychurch) as GameObject;
            vocancychurch.name = portName;
            vocancychurch.transform.parent = gameObject.transform;
            // Placed at petPoint with the same downward Y offset as the port.
            vocancychurch.transform.localPosition = new Vector3(this.att.petPoint.x, -transform.position.y, this.att.petPoint.z);
        }
        if (flags != null)
        {
            string portName = flags.name + gameObject.name;

            if (gameObject.transform.FindChild(portName) != null)
            {
                DestroyImmediate(gameObject.transform.FindChild(portName).gameObject);
            }
            flags = Instantiate(flags) as GameObject;
            flags.name = portName;
            flags.transform.parent = gameObject.transform;
            // Placed at flagPoint, again lowered by the island's world height.
            flags.transform.localPosition = new Vector3(this.att.flagPoint.x, -transform.position.y, this.att.flagPoint.z);
        }
        if (shipyard != null)
        {
            string portName = shipyard.name + gameObject.name;

            if (gameObject.transform.FindChild(portName) != null)
            {
                DestroyImmediate(gameObject.transform.FindChild(portName).gameObject);
            }

            shipyard = Instantiate(shipyard) as GameObject;
            shipyard.name = portName;
            shipyard.transform.parent = gameObject.transform;
            // The shipyard shares portPoint with the port. Its direction goes through
            // ShipyardControl rather than a rotation set here, so the prefab must carry that
            // component.
            shipyard.transform.localPosition = new Vector3(this.att.portPoint.x, -transform.position.y, this.att.portPoint.z);
            shipyard.GetComponent<ShipyardControl>().SetDir(this.att.dir);
        }
        if (build != null)
        {
            // Named by the prefab name alone, without this object's name; the lookup only searches
            // this object's children.
            string buildingName = build.name;

            if (gameObject.transform.FindChild(buildingName) != null)
            {
                DestroyImmediate(gameObject.transform.FindChild(buildingName).gameObject);
            }
            GameObject pointObj = Instantiate(build) as GameObject;
            pointObj.transform.parent = gameObject.transform;
            pointObj.name = buildingName;
            pointObj.transform.localScale = new Vector3(1f, 1f, 1f);
            // showPoint is used directly as the local position, with no Y offset, unlike the city
            // models.
            pointObj.transform.localPosition = this.att.showPoint;
        }
        if (res != null)
        {
            string buildingName = res.name;

            if (gameObject.transform.FindChild(buildingName) != null)
            {
                DestroyImmediate(gameObject.transform.FindChild(buildingName).gameObject);
            }
            GameObject pointObj = Instantiate(res) as GameObject;
            pointObj.transform.parent = gameObject.transform;
            pointObj.name = buildingName;
            pointObj.transform.localPosition = this.att.showPoint;
            // Kept so the rotation block below turns this instance.
            placed = pointObj.transform;
        }
        // Rotates the placed instance, not the loaded prefab asset, using the same
        // direction-to-angle mapping as the port.
        if (placed != null && this.att.dir == MapEditor.IslandSlotDir.D180)
        {
            placed.localEulerAngles = new Vector3(0, -90, 0);
        }
        else if (placed != null && this.att.dir == MapEditor.IslandSlotDir.D270)
        {
            placed.localEulerAngles = new Vector3(0, -180, 0);
        }
        else if (placed != null && this.att.dir == MapEditor.IslandSlotDir.D360)
        {
            placed.localEulerAngles = new Vector3(0, -270, 0);
        }
    }

    /// <summary>
    /// Returns null until SetPoint has been called.
    /// </summary>
    public MapEditor.SlotAtt GetPointAtt()
    {
        return att;
    }
}
