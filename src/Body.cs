/*
 * Holds one body of a solar-system scene, read from an XML node, and drives its placement, spin
 * and level of detail. ReadXML fills the type, stats, model and layers first. Init then finds the
 * "hidetail" and "lodetail" child meshes, sizes them, builds the label, zoom limits, axis object
 * and orbit line, and ends with a DoUpdate call. AfterInit links each body to its parent and
 * spreads out the bodies below it. On each update, DoUpdate computes position and rotation,
 * UpdatePosition applies the position, UpdateLOD chooses which mesh, collider, label and icon
 * show, and UpdateLabel refreshes the label. SetShowingStructure swaps both meshes into a cut-away
 * state and back while the structure page is open for the selected body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

/// <summary>
/// UpdateLOD switches the full-detail "hidetail" child, the optional low-detail "lodetail" child,
/// the collider and a screen label against one another. The other members feed the orbit and
/// rotation maths.
/// </summary>
public class Body : MonoBehaviour
{
    public String caption;
    public String parentName;
    public List<Spacecraft> nearbySpacecraft = new List<Spacecraft>();

    /// <summary>
    /// Used as Time.deltaTime × switchSpeed for the Slerp fraction, so each frame closes that share
    /// of the remaining turn. At 60 frames per second that is about 2 × 0.0167 ≈ 3.3% of the gap.
    /// </summary>
    private float switchSpeed = 2f;

    public Body.BodyModel model;
    public Body.BodyStats stats;
    /// <summary>
    /// Starts as the empty BodyData with isInitialised false. InitBodyData replaces it only for the
    /// bodies its switch names.
    /// </summary>
    public Body.BodyData data = new BodyData();
    /// <summary>
    /// ReadLayers appends to this list, so repeated "layers" nodes add up rather than replace one
    /// another.
    /// </summary>
    public List<Body.BodyLayer> layers = new List<BodyLayer>();
    public string description;
    public string composition;

    // System data
    public BodyType type;
    /// <summary>
    /// Init overwrites this with a scene scale. For a plain mesh or planet shader it is
    /// stats.radius times fixed factors times SolarManager.planetScale, clamped to [0.05, 99]. For
    /// a star it is SolarManager.solScale. UpdateLOD, the zoom limits and the collider radius all
    /// read it.
    /// </summary>
    public float size;                  // Diameter in meters
    /// <summary>
    /// Init copies this from model.distance. A parent planet or asteroid then reassigns it in
    /// AfterInit, and DoUpdate passes it to the orbit maths.
    /// </summary>
    public float distance;              // Distance from parent
    /// <summary>
    /// Init sets calcDist, calcMinDist and calcMaxDist to ln(d + 1) × SolarManager.orbitScale,
    /// using model.distance, model.minDist and model.maxDist.
    /// </summary>
    public float calcDist;
    public float calcMinDist;
    public float calcMaxDist;
    public float auMinDist;
    public float auMaxDist;
    /// <summary>
    /// CreateDiscreteOrbitRing writes the smallest and largest distance from the origin among the
    /// sampled orbit points to these two fields.
    /// </summary>
    public float orbitMinDist;
    public float orbitMaxDist;
    /// <summary>
    /// Set from parentName by the AfterInit of a body higher in the hierarchy. UpdateLOD reads its
    /// name and angularSize when deciding how to show a moon.
    /// </summary>
    public Body objParent;
    /// <summary>
    /// DoUpdate writes this field and UpdatePosition copies it to localPosition. A new position
    /// only appears on screen once both have run, in that order.
    /// </summary>
    public Vector3 position;

    // Systems counterparts
    public GameObject objAxis;
    /// <summary>
    /// The parent transform of the first child body. AfterInit tilts it to this body's tilt, except
    /// for earth and uranus.
    /// </summary>
    public Transform objMoons;
    /// <summary>
    /// AfterInit fills this with every Body below this one in the hierarchy, not only direct
    /// children. The list is sorted by ascending distance and excludes the body itself.
    /// </summary>
    public List<Body> objChildren = new List<Body>();

    public string icon;
    /// <summary>
    /// Init sets this to Misc for asteroids, comets and info points, and to Planets for every other
    /// type.
    /// </summary>
    public UIMode mode;

    /// <summary>
    /// UpdateLOD enables this collider only in the full-detail branch. In every other case it stays
    /// disabled.
    /// </summary>
    public Collider bodyCollider;

    protected float dist;
    public float angularSize;           //Current angle representing the diameter of the body
    private float pixelSize;            //Current size the object occupies in screen-space
    private Vector3 scrPos;             //The current position of the object in terms of viewport co-ordinates where x,y are between 0 and 1
    /// <summary>
    /// Mathf.Repeat in DoUpdate keeps this value in [0, 360).
    /// </summary>
    private float rotationAngle;        //Starting rotation of planet day
    /// <summary>
    /// Init gives this a random start in [0, 360]. Only moons other than luna advance it
    /// afterwards, and the running total is not wrapped.
    /// </summary>
    private float yearAngle;
    /// <summary>
    /// Init sets zoomMin, zoomMax and zoomTarget from size according to the body type. AfterInit
    /// uses zoomTarget and zoomMax to spread out child bodies.
    /// </summary>
    public float zoomMin;
    public float zoomMax;
    public float zoomTarget;

    /// <summary>
    /// Holds consecutive pairs of line-segment endpoints for the orbit, with one colour per point.
    /// </summary>
    public Vector3[] orbitPoints;
    public Color[] orbitColours;

    /// <summary>
    /// Init creates the label only for bodies that are not Info, so every later use checks it for
    /// null.
    /// </summary>
    BodyLabelTK2D label;
    public Transform objHidetail;
    public Transform objLodetail;
    /// <summary>
    /// Init disables this tessellator if it exists.
    /// </summary>
    public SGT_SurfaceTessellator surface;

    /// <summary>
    /// Uses two thresholds on angularSize, in degrees. Under 1 degree, the body shows as a label or
    /// icon. From 1 to 8 degrees, it uses the low-detail mesh. Above that, it uses the full-detail
    /// mesh with its collider. Info bodies, and any call before something is selected, change
    /// nothing.
    /// </summary>
    public void UpdateLOD()
    {
        if (type == BodyType.Info) return;

        if (SolarManager.me.objSelected == null) return;

        // Compares twice the size with the camera distance in radians, then converts to degrees.
        // Example: size 0.5 at distance 100 gives 1 / 100 × 57.3 ≈ 0.57°, which falls below the 1°
        // cut.
        angularSize = (size * 2f) / Vector3.Distance(transform.position, Camera.main.transform.position) * Mathf.Rad2Deg;

        if (name == "sol")
        {
            // && binds before ||. The sun therefore collapses to a bare label when another body is
            // selected outside FreeFlight, or whenever a flare is visible. The early return skips
            // the general rules below.
            if (SolarManager.me.objSelected.name != "sol" && UIManager.mode != UIMode.FreeFlight || SolarManager.isFlareVisible)
            {
                objHidetail.gameObject.SetActive(false);
                if (objLodetail != null) objLodetail.gameObject.SetActive(false);

                if (label != null)
                {
                    label.isIconVisible = false;
                    label.isLabelVisible = true;
                }

                // The showTags setting is checked here because the early return skips the same
                // check at the end of the method.
                if (label != null && !PellaVex.Settings.me.showTags)
                {
                    label.isLabelVisible = false;
                }

                return;
            }
        }

        // Non-moons always take this path. A moon takes it only in FreeFlight, or when the moon
        // itself or its parent is selected; otherwise it falls to the final else and is hidden
        // completely.
        if (type != BodyType.Moon || (type == BodyType.Moon && (UIManager.mode == UIMode.FreeFlight || SolarManager.me.objSelected.name == this.name || SolarManager.me.objSelected.name == objParent.name)))
        {
            // Outside FreeFlight, the body's own angular size decides. In FreeFlight, a moon is
            // judged by its parent's angular size, so moons of a distant planet vanish together
            // with it.
            if ((UIManager.mode != UIMode.FreeFlight && angularSize < 1f) || (UIManager.mode == UIMode.FreeFlight && ((type == BodyType.Moon && objParent.angularSize < 1f) || (type != BodyType.Moon && angularSize < 1f))))
            {
                // LOD switch
                if (bodyCollider != null) bodyCollider.enabled = false;

                // Update the labels
                if (label != null)
                {
                    if (UIManager.mode == UIMode.FreeFlight && type == BodyType.Moon)
                    {
                        // To reach this point the parent must be under one degree, so this
                        // evaluates false and the moon shows neither its label nor its icon.
                        label.isLabelVisible = (objParent.angularSize > 1f);
                        label.isIconVisible = false;
                    }
                    else
                    {
                        label.isLabelVisible = true;
                        // The sun gets a label but never an icon.
                        label.isIconVisible = (name != "sol");
                    }
                }

                objHidetail.gameObject.SetActive(false);
                if (objLodetail != null) objLodetail.gameObject.SetActive(false);
            }
            else if (type == BodyType.Moon && UIManager.mode == UIMode.FreeFlight && objParent.angularSize > 1f && angularSize < 1f)
            {
                // LOD switch
                if (bodyCollider != null) bodyCollider.enabled = false;

                // Show the label only
                if (label != null)
                {
                    // This is the FreeFlight case of a moon under one degree whose parent spans
                    // more than one degree. The moon keeps its low-detail mesh and a name label,
                    // but no icon.
                    label.isLabelVisible = true;
                    label.isIconVisible = false;
                }

                objHidetail.gameObject.SetActive(false);
                if (objLodetail != null) objLodetail.gameObject.SetActive(true);
            }
            else if (angularSize < 8 && objLodetail != null)
            {
                // LOD switch
                if (bodyCollider != null) bodyCollider.enabled = false;

                // Hide all the labels
                if (label != null)
                {
                    // This covers sizes from 1 to 8 degrees for bodies that have a lodetail child.
                    // Bodies without one go straight to the full-detail branch.
                    label.isLabelVisible = false;
                    label.isIconVisible = false;
                }

                objHidetail.gameObject.SetActive(false);
                if (objLodetail != null) objLodetail.gameObject.SetActive(true);

            }
            else
            {
                // LOD switch
                if (bodyCollider != null) bodyCollider.enabled = true;

                // Hide all the labels
                if (label != null)
                {
                    label.isLabelVisible = false;
                    label.isIconVisible = false;
                }

                // Only this branch enables the collider, so only a body shown at full detail has
                // an active collider.
                objHidetail.gameObject.SetActive(true);
                if (objLodetail != null) objLodetail.gameObject.SetActive(false);
            }
        }
        else
        {
            // LOD switch
            if (bodyCollider != null) bodyCollider.enabled = false;

            // Hide all the labels
            if (label != null)
            {
                // This hides a moon whose system is not in focus: both meshes, the collider and
                // all labels.
                label.isLabelVisible = false;
                label.isIconVisible = false;
            }

            objHidetail.gameObject.SetActive(false);
            if (objLodetail != null) objLodetail.gameObject.SetActive(false);
        }

        // This runs after every branch, so turning showTags off overrides any label visibility set
        // above.
        if (label != null && !PellaVex.Settings.me.showTags)
        {
            label.isLabelVisible = false;
        }
    }

    void OnEnable()
    {
        // Each enable adds the tap handler and SolarManager.OnSwipe for both drag and swipe.
        // OnDisable and OnDestroy remove the same pairs.
        EasyTouch.On_SimpleTap += new EasyTouch.SimpleTapHandler(OnSimpleTap);
        EasyTouch.On_Drag += SolarManager.OnSwipe;
        EasyTouch.On_Swipe += new EasyTouch.SwipeHandler(SolarManager.OnSwipe);
    }

    void OnDisable()
    {
        // A new delegate for the same target and method compares equal, so this removes the one
        // added in OnEnable. Removing a handler that is not present does nothing, so OnDestroy
        // after OnDisable does no harm.
        EasyTouch.On_SimpleTap -= new EasyTouch.SimpleTapHandler(OnSimpleTap);
        EasyTouch.On_Drag -= SolarManager.OnSwipe;
        EasyTouch.On_Swipe -= new EasyTouch.SwipeHandler(SolarManager.OnSwipe);
    }

    void OnDestroy()
    {
        EasyTouch.On_SimpleTap -= new EasyTouch.SimpleTapHandler(OnSimpleTap);
        EasyTouch.On_Drag -= SolarManager.OnSwipe;
        EasyTouch.On_Swipe -= new EasyTouch.SwipeHandler(SolarManager.OnSwipe);
    }

    void OnSimpleTap(Gesture gesture)
    {
        // Taps that pick no object are ignored. Otherwise the picked object is handed to
        // SolarManager.NavigateTo with false as the second argument.
        if (gesture != null && gesture.pickObject != null)
        {
            SolarManager.NavigateTo(gesture.pickObject, false);
        }
    }

    public void Translate()
    {
        if (label != null)
        {
            // Passes the call on to the label when one exists.
            label.Translate();
        }
    }

    /// <summary>
    /// Updates only the field position (UpdatePosition applies it) and the rotation of the detail
    /// meshes. Info bodies are skipped entirely.
    /// </summary>
    public void DoUpdate()
    {
        if (type != BodyType.Info)
        {
            // Move to the new orbital position
            if (type == BodyType.Planet || type == BodyType.Asteroid)
            {
                // Planets and asteroids take their coordinates from OrbitMath at the current
                // simulated Julian date.
                position = OrbitMath.calcPlanetCoords(SolarManager.simJulianDate, name, distance);
            }
            else if (type == BodyType.Moon)
            {
                if (name == "luna")
                {
                    // Luna uses the same orbit calculation, with its distance tripled.
                    position = OrbitMath.calcPlanetCoords(SolarManager.simJulianDate, name, distance * 3);
                }
                else
                {
                    // Treats stats.year as days and simFrameSecs as seconds. The % applies to the
                    // increment only, not to yearAngle itself. Example: year 2 and 3600 s give 360
                    // / 2 / 86400 × 3600 = 7.5° per call. A year of 0 would divide by zero.
                    yearAngle += (360f / stats.year / 86400f) * (float)SolarManager.simFrameSecs % 360;
                    // Moons of uranus circle in the XY plane. All other moons circle in the XZ
                    // plane.
                    if (transform.parent.name == "uranus")
                    {
                        position = new Vector3(distance * Mathf.Cos(yearAngle * Mathf.Deg2Rad), distance * Mathf.Sin(yearAngle * Mathf.Deg2Rad), 0f);
                    }
                    else
                    {
                        position = new Vector3(distance * Mathf.Cos(yearAngle * Mathf.Deg2Rad), 0f, distance * Mathf.Sin(yearAngle * Mathf.Deg2Rad));
                    }
                }
            }

            // Update planet rotation
            if (name == "venus")
            {
                // Different rudimentary retrograde rotation for Venus
                rotationAngle = Mathf.Repeat(rotationAngle + -(float)(SolarManager.simFrameSecs * (360 / -stats.day) / 86400), 360);
            }
            else if (stats.day > 0)
            {
                // Example: day 1 and 3600 s give 3600 × 360 / 1 / 86400 = 15, so the angle drops
                // by 15° per call and wraps from 0 to 345. For Venus, above, the two minus signs
                // cancel and the angle rises instead. Other bodies with day ≤ 0 keep their angle.
                rotationAngle = Mathf.Repeat(rotationAngle + -(float)(SolarManager.simFrameSecs * (360 / stats.day) / 86400), 360);
            }

            // The structure view applies only to the selected body while the info page shows
            // Structure.
            if (mnuInfo.page == InfoPage.Structure && (gameObject == SolarManager.me.objSelected))
            {
                SetShowingStructure(true);

                Vector3 up = Vector3.up;
                // Venus is turned to face the camera with down as up, which flips it relative to
                // the other bodies.
                if (name == "venus") up = Vector3.down;

                Quaternion angle = Quaternion.LookRotation(OrbitCam.me.cam.transform.position - objHidetail.transform.position, up);
                // Eases the full-detail mesh round to face the camera instead of spinning it.
                objHidetail.transform.rotation = Quaternion.Slerp(objHidetail.transform.rotation, angle, Time.deltaTime * switchSpeed);
            }
            else
            {
                // SetShowingStructure returns true only on the call where the view actually ends.
                // That call starts the eased return to the normal orientation.
                if (SetShowingStructure(false) == true) isRestoringRotation = true;

                // Check if planet is tidally locked to parent
                if (stats.isTidallyLocked)
                {
                    if (isRestoringRotation)
                    {
                        // Eases back toward facing the transform's parent before the hard LookAt
                        // below takes over.
                        Quaternion angle = Quaternion.LookRotation(transform.parent.transform.position - objHidetail.transform.position);
                        objHidetail.transform.rotation = Quaternion.Slerp(objHidetail.transform.rotation, angle, Time.deltaTime * switchSpeed);
                        // Restoring stops once the yaw is within 0.05° of the target.
                        isRestoringRotation = Mathf.Abs(Mathf.DeltaAngle(angle.eulerAngles.y, objHidetail.transform.rotation.eulerAngles.y)) > 0.05f;
                        // At any speed other than Realtime, restoring ends after this single step,
                        // and the next call snaps with LookAt.
                        if (SolarManager.simSpeed != SimSpeed.Realtime) isRestoringRotation = false;
                    }
                    else
                    {
                        // Runs on every call, so a tidally locked body always keeps the same face
                        // toward its transform's parent.
                        objHidetail.LookAt(transform.parent, transform.up);

                        if (name == "iapetus")
                        {
                            // Iapetus is the one moon that is never shown facing it's parent due to its odd geology, so we need to rotate it
                            objHidetail.transform.Rotate(0, 45f, 0f);
                            objLodetail.rotation = objHidetail.rotation;
                        }
                    }
                }
                else if (stats.day != 0f)
                {
                    // planet is not tidally locked to parent, so calculate it's day / rotation movement instead
                    if (isRestoringRotation)
                    {
                        // Uranus eases in local space without tilt, because Init leaves its axis
                        // object untilted.
                        if (name == "uranus")
                        {
                            objHidetail.transform.localRotation = Quaternion.Slerp(objHidetail.transform.localRotation, Quaternion.Euler(0, rotationAngle, 0f), Time.deltaTime * switchSpeed);
                            isRestoringRotation = Mathf.Abs(Mathf.DeltaAngle(rotationAngle, objHidetail.transform.localEulerAngles.y)) > 0.05f;
                        }
                        else
                        {
                            // Other bodies ease in world space to a pitch of stats.tilt and a yaw
                            // of rotationAngle. The stop test compares the yaw only.
                            objHidetail.transform.rotation = Quaternion.Slerp(objHidetail.transform.rotation, Quaternion.Euler(stats.tilt, rotationAngle, 0f), Time.deltaTime * switchSpeed);
                            isRestoringRotation = Mathf.Abs(Mathf.DeltaAngle(rotationAngle, objHidetail.transform.rotation.eulerAngles.y)) > 0.05f;
                        }
                        if (SolarManager.simSpeed != SimSpeed.Realtime) isRestoringRotation = false;
                    }
                    else
                    {
                        // The steady state sets the local yaw directly. Any tilt comes from the
                        // axis object above.
                        objHidetail.transform.localEulerAngles = new Vector3(0f, rotationAngle, 0f);
                    }
                }
            }

            // The low-detail mesh mirrors the full-detail mesh's local rotation, so switching LOD
            // causes no visible jump.
            if (objLodetail != null)
                objLodetail.localEulerAngles = objHidetail.localEulerAngles;
        }
    }

    //This part is rather complicated, mainly because of the huge amount of interwoven stuff, and because Unity
    //seems to hate reassigning mesh to SGT_Surface
    bool isShowingStructure;

    /// <summary>
    /// These fields store the component state captured when the structure view opens, so that
    /// leaving the view can write it back.
    /// </summary>
    bool hasHidetailClouds;
    bool hasHidetailAtmosphere;

    bool hasLodetailClouds;
    bool hasLodetailAtmosphere;

    bool hasHidetailRing;
    bool hasLodetailRing;

    bool hasHidetailShadow = false;
    bool hasLodetailShadow = false;

    Mesh meshStarHidetailAtmosphere;
    Mesh meshStarLodetailAtmosphere;

    Quaternion originalRotation;
    /// <summary>
    /// Set when the structure view ends. Cleared once the eased rotation lands, or at once when the
    /// simulation is not running in real time.
    /// </summary>
    bool isRestoringRotation;

    /// <summary>
    /// Acts only when the requested state differs from the current one, and returns true in that
    /// case. Repeated calls with the same value return false and touch nothing, which is what lets
    /// DoUpdate call it on every frame.
    /// </summary>
    public bool SetShowingStructure(bool value)
    {
        if (value != isShowingStructure)
        {
            isShowingStructure = value;

            SGT_Star        hideStar = objHidetail.GetComponent<SGT_Star>();
            SGT_Planet      hidePlanet = objHidetail.GetComponent<SGT_Planet>();
            SGT_Star        loStar = objLodetail.GetComponent<SGT_Star>();
            SGT_Planet      loPlanet = objLodetail.GetComponent<SGT_Planet>();
            SGT_Ring        hideRing = objHidetail.GetComponent<SGT_Ring>();
            SGT_Ring        loRing = objLodetail.GetComponent<SGT_Ring>();

            if (value)
            {
                // Hands this body to BodyStructure before the meshes are changed.
                BodyStructure.SetBody(this);

                // Planet, can be a star too
                if (hidePlanet != null)
                {
                    // Records the current shadow, cloud and atmosphere flags, so that leaving the
                    // view restores them rather than forcing them on.
                    hasHidetailShadow = hidePlanet.Shadow;
                    hasHidetailClouds = hidePlanet.Clouds;
                    hasHidetailAtmosphere = hidePlanet.Atmosphere;

                    // Replaces the surface with the "Half" geosphere meshes: the 10 set on
                    // hidetail and the 3 set on lodetail.
                    hidePlanet.SurfaceMesh.ReplaceAll(SolarManager.me.meshGeosphereSurface10Half, 0);
                    hidePlanet.CloudsMesh.MeshRenderersEnabled = false;
                    hidePlanet.Atmosphere = false;
                    hidePlanet.Shadow = false;
                }

                // Planet, can be a star too
                if (loPlanet != null)
                {
                    hasLodetailShadow = loPlanet.Shadow;
                    hasLodetailClouds = loPlanet.Clouds;
                    hasLodetailAtmosphere = loPlanet.Atmosphere;

                    loPlanet.SurfaceMesh.ReplaceAll(SolarManager.me.meshGeosphereSurface3Half, 0);
                    loPlanet.CloudsMesh.MeshRenderersEnabled = false;
                    loPlanet.Atmosphere = false;
                }

                // Ring
                if (hideRing != null)
                {
                    // Records whether a ring was present, then disables it for the duration of the
                    // view.
                    hasHidetailRing = true;
                    hideRing.enabled = false;
                }
                if (loRing != null)
                {
                    hasLodetailRing = true;
                    loRing.enabled = false;
                }

                //Star
                if (hideStar != null)
                {
                    // Stores the star's atmosphere mesh before clearing it, so the same mesh can
                    // be restored when the view ends.
                    meshStarHidetailAtmosphere = hideStar.AtmosphereMesh;
                    hideStar.SurfaceMesh.ReplaceAll(SolarManager.me.meshGeosphereSurface10Half, 0);
                    hideStar.AtmosphereMesh = null;

                    // Also switches off the corona found in the star's children.
                    hideStar.GetComponentInChildren<SGT_Corona>().enabled = false;
                }

                if (loStar != null)
                {
                    meshStarLodetailAtmosphere = loStar.AtmosphereMesh;
                    loStar.SurfaceMesh.ReplaceAll(SolarManager.me.meshGeosphereSurface3Half, 0);
                    loStar.AtmosphereMesh = null;
                }
            }
            else
            {
                // Planet, can be a star too
                if (hidePlanet != null)
                {
                    // Writes back the flags captured on entry, then restores the full geosphere
                    // mesh.
                    hidePlanet.Shadow = hasHidetailShadow;
                    hidePlanet.Atmosphere = hasHidetailAtmosphere;
                    hidePlanet.CloudsMesh.MeshRenderersEnabled = hasHidetailClouds;
                    hidePlanet.SurfaceMesh.ReplaceAll(SolarManager.me.meshGeosphereSurface10, 0);
                }

                // Planet, can be a star too
                if (loPlanet != null)
                {
                    loPlanet.Shadow = hasLodetailShadow;
                    loPlanet.CloudsMesh.MeshRenderersEnabled = hasLodetailClouds;
                    loPlanet.Atmosphere = hasLodetailAtmosphere;
                    loPlanet.SurfaceMesh.ReplaceAll(SolarManager.me.meshGeosphereSurface3, 0);
                }

                // Ring
                if (hideRing != null)
                {
                    // Each ring is restored to the state recorded when the view opened.
                    hideRing.enabled = hasHidetailRing;
                }
                if (loRing != null)
                {
                    loRing.enabled = hasLodetailRing;
                }

                //Star
                if (hideStar != null)
                {
                    // Restores the saved atmosphere mesh and re-enables the corona.
                    hideStar.AtmosphereMesh = meshStarHidetailAtmosphere;
                    hideStar.GetComponentInChildren<SGT_Corona>().enabled = true;
                    hideStar.SurfaceMesh.ReplaceAll(SolarManager.me.meshGeosphereSurface10, 0);
                }

                if (loStar != null)
                {
                    loStar.AtmosphereMesh = meshStarLodetailAtmosphere;
                    loStar.SurfaceMesh.ReplaceAll(SolarManager.me.meshGeosphereSurface3, 0);
                }
            }

            // True tells the caller that a switch actually happened.
            return true;
        }

        return false;
    }

    public void UpdatePosition()
    {
        // Applies the position computed by DoUpdate to the local transform.
        transform.localPosition = position;
    }

    public void UpdateLabel()
    {
        if (label != null)
        {
            // Passes the call on to the label when one exists.
            label.DoUpdate();
        }
    }

    public virtual void Init()
    {
        // Orbital data is filled in first, before anything reads the transform children.
        InitBodyData();

        gameObject.SetActive(true);

        // FindChild looks only at direct children with these exact names.
        objLodetail = transform.FindChild("lodetail");
        objHidetail = transform.FindChild("hidetail");

        if (objHidetail != null)
            surface = objHidetail.GetComponent<SGT_SurfaceTessellator>();

        // The tessellator is switched off at start.
        if (surface != null)
            surface.enabled = false;

        // Bodies with neither child return here. They get no size, label, zoom limits, axis
        // object, orbit line or first DoUpdate.
        if (objHidetail == null && objLodetail == null)
        {
            // This body is probably a star
            return;
        }


        if (model != null)
        {
            // For calcDist below, distance 9 gives ln 10 ≈ 2.303 × orbitScale. Distance 0 gives 0,
            // because the +1 keeps the log finite at zero.
            distance = model.distance;

            // Calc in-system visible orbit distances on a log scale so distances look alright
            calcDist = Mathf.Log(distance + 1f) * SolarManager.orbitScale;
            calcMinDist = Mathf.Log(model.minDist + 1f) * SolarManager.orbitScale;
            calcMaxDist = Mathf.Log(model.maxDist + 1f) * SolarManager.orbitScale;
        }

        // See what type it is and init accordingly

        // Planet, can maybe be star too
        if (objHidetail.GetComponent<SGT_MonoBehaviour>() == null)
        {
            // Set the size
            size = Mathf.Clamp(stats.radius * 0.523f * 0.59f * SolarManager.planetScale, 0.05f, 99f);
            // A hidetail without SGT_MonoBehaviour is a plain mesh. size is used directly as its
            // uniform scale, and the collider is the first MeshCollider found among the children.
            objHidetail.localScale = new Vector3(size, size, size);

            if (objLodetail != null)
                objLodetail.localScale = objHidetail.localScale;

            bodyCollider = GetComponentInChildren<MeshCollider>();
        }
        else
        {
            // Star, sgt_planet shader is also a star shader :)
            InitStar(objHidetail.GetComponent<SGT_Star>());

            // InitStar, InitPlanet and InitGasGiant each do nothing when their component is
            // missing, and each one that runs writes size. When several are present, the last one
            // called decides size, and with it the collider radius.
            if (objLodetail != null)
                InitStar(objLodetail.GetComponent<SGT_Star>());

            // Initialise planet shader
            InitPlanet(objHidetail.GetComponent<SGT_Planet>());

            if (objLodetail != null)
                InitPlanet(objLodetail.GetComponent<SGT_Planet>());

            // Initialise gas giant shader
            InitGasGiant(objHidetail.GetComponent<SGT_GasGiant>());

            if (objLodetail != null)
                InitGasGiant(objLodetail.GetComponent<SGT_GasGiant>());

            if (objHidetail.GetComponent<SGT_AsteroidRing>() == null)
            {
                // Adds a sphere collider sized to size, unless the hidetail carries an asteroid
                // ring.
                bodyCollider = gameObject.AddComponent<SphereCollider>();
                bodyCollider.GetComponent<SphereCollider>().radius = size;
            }
        }

        // Sets the label & icon type
        if (type != BodyType.Info)
        {
            label = (Instantiate(UIManager.me.pfbBodyLabel) as GameObject).GetComponent<BodyLabelTK2D>();
            label.transform.parent = UIManager.me.labelManager.transform;
            // Reads model.colour, so every body that is not Info needs a model node in its XML.
            label.Init(gameObject, model.colour);
        }

        if (type == BodyType.Asteroid)
        {
            icon = "icnAsteroid";
            // Example: size 0.5 gives a target of 2, a maximum of 6 and a minimum of 1.8.
            zoomTarget = size * 4;
            zoomMax = zoomTarget * 3;
            zoomMin = zoomTarget * 0.9f;
        }
        else if (type == BodyType.Comet)
        {
            icon = "icnComet";
            zoomTarget = size * 4;
            zoomMax = zoomTarget * 2;
            zoomMin = zoomTarget * 0.9f;
        }
        else if (type == BodyType.Moon)
        {
            icon = "icnMoon";
            zoomTarget = size * 4;
            zoomMax = zoomTarget * 2;
            zoomMin = zoomTarget * 0.9f;
        }
        else if (type == BodyType.Planet)
        {
            List<String> gasGiants = new List<String>();
            gasGiants.Add("jupiter");
            gasGiants.Add("saturn");
            gasGiants.Add("uranus");
            gasGiants.Add("neptune");

            // Only these four names get the gas-planet icon.
            if (gasGiants.Contains(name)) icon = "icnGasPlanet";
            else icon = "icnPlanet";

            List<String> ringedPlanets = new List<String>();
            ringedPlanets.Add("saturn");
            ringedPlanets.Add("uranus");

            // Ringed bodies get extra room. Example: size 2 gives a target of 8, a maximum of 12
            // and a minimum of 6.4. Other planets get a target of 6, a maximum of 9 and a minimum
            // of 4.8.
            if (ringedPlanets.Contains(name)) zoomTarget = size * 4;
            else zoomTarget = size * 3;
            zoomMax = zoomTarget * 1.5f;
            zoomMin = zoomTarget * 0.8f;
        }
        else if (type == BodyType.Star)
        {
            // Set star zoom info (needs to be large as the star is using a large scale)
            icon = "icnStar";
            // A star's size is solScale, so its zoom limits scale with it.
            zoomTarget = size * 3;
            zoomMax = zoomTarget * 1.5f;
            zoomMin = zoomTarget * 0.8f;
        }
        else if (type == BodyType.Info)
        {
            // Set a fixed zoom for info points
            icon = "icnAsteroid";
            // Info points use fixed limits: 20, 60 and 16.
            zoomTarget = 20;
            zoomMax = zoomTarget * 3;
            zoomMin = zoomTarget * 0.8f;
        }

        if (type == BodyType.Asteroid || type == BodyType.Comet || type == BodyType.Info)
        {
            mode = UIMode.Misc;
        }
        else
        {
            mode = UIMode.Planets;
        }

        // Gives each moon a random starting point on its orbit.
        yearAngle = UnityEngine.Random.value * 360f;

        if (type == BodyType.Moon)
        {
            // Create axis object for the moon
            if (name != "luna")
            {
                // Creates an axis object for each moon other than luna. AfterInit later tilts it
                // by the parent's tilt minus the moon's inclination.
                objAxis = new GameObject();
                objAxis.transform.position = transform.position;
                objAxis.transform.parent = transform;

                transform.parent = objAxis.transform;
                objAxis.name = name + " axis";

                // The detail meshes are moved under the axis object, so its rotation tilts them.
                objHidetail.transform.parent = objAxis.transform;
                if (objLodetail != null)
                    objLodetail.transform.parent = objAxis.transform;
            }
        }
        else if (type == BodyType.Planet)
        {
            // Sort out the planet axis
            objAxis = new GameObject();
            // The planet's meshes hang under an axis object, which carries the tilt while DoUpdate
            // spins the mesh inside it.
            objAxis.transform.position = transform.position;
            objAxis.transform.parent = transform;

            objAxis.name = name + " axis";

            objHidetail.transform.parent = objAxis.transform;
            if (objLodetail != null)
                objLodetail.transform.parent = objAxis.transform;

            // Don't axis tilt the uranus planet or moons - Uranus is axis tilted in the orbit transform (transform.parent) instead of the body itself as with oher planets (Uranus's axis tilt is included onto the rings)
            if (name != "uranus")
            {
                // Tilts the axis by stats.tilt about X and resets the mesh's local rotation, so
                // the spin starts from zero.
                objAxis.transform.eulerAngles = new Vector3(stats.tilt, 0f, 0f);
                objHidetail.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else
            {
                // Uranus keeps an untilted axis object.
                objAxis.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                objHidetail.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
        }

        // Create the orbit ring for this planet / asteroid
        if (type == BodyType.Planet || type == BodyType.Asteroid)
        {
            // Only planets and asteroids get a drawn orbit.
            CreateDiscreteOrbitRing();
        }

        // Runs one update at the end of Init, so the body has a position and rotation before its
        // first frame.
        DoUpdate();
    }

    void CreateDiscreteOrbitRing()
    {
        // Line algorithim
        orbitPoints = new Vector3[202];
        // Creates 202 points as 101 line segments. Every point's colour is set to red.
        orbitColours = new Color[202];

        // Reset all the orbit colours
        for (int i = 0; i < orbitColours.Count(); i++)
        {
            orbitColours[i] = Color.red;
        }

        // Begin creating the orbit points
        float increment = stats.year / 101;
        // stats.year is added to OrbitMath.J2000, so the two must share units. Example: a year of
        // 101 gives an increment of 1 and sample times J2000 + 0 … 100.
        float timePoint = increment;

        // The first sample is the body's position at J2000.
        Vector3 oldPos = OrbitMath.calcPlanetCoords(OrbitMath.J2000, name, this.distance);

        int i2 = 0;
        // The minimum starts at 100000000 so that the first measured point replaces it.
        orbitMinDist = 100000000;
        orbitMaxDist = 0;

        for (; i2 < 200; i2 += 2)
        {
            // Each pair holds the previous sample and the next one. After 100 passes, the points
            // cover times up to 100 × increment.
            orbitPoints[i2] = oldPos;

            oldPos = OrbitMath.calcPlanetCoords(OrbitMath.J2000 + timePoint, name, this.distance);

            // Calculate the distance of the point from the orbit centre
            float calcDist = oldPos.magnitude;

            orbitPoints[i2 + 1] = oldPos;

            // calcDist here is a local that hides the field of the same name, so the field keeps
            // its log-scaled value. Only the 100 later samples are measured; the J2000 start point
            // is not.
            if (calcDist < orbitMinDist)
            {
                orbitMinDist = calcDist;
            }
            if (calcDist > orbitMaxDist)
            {
                orbitMaxDist = calcDist;
            }

            timePoint += increment;
        }

        // The final segment joins the last sample, at 100/101 of a year, back to the first point,
        // closing the loop.
        orbitPoints[i2] = oldPos;
        orbitPoints[i2 + 1] = orbitPoints[0];
    }

    public virtual void AfterInit()
    {
        // Add to objChildren list
        foreach (Body child in (GetComponentsInChildren<Body>().OrderBy(body => body.distance).ToArray()))
        {
            // Resolves objParent by name for every body found, this one included. Bodies under the
            // body named sol are left for their own AfterInit.
            if (name != "sol")
            {
                // Get reference to objParent
                child.objParent = SolarManager.FindBody(child.parentName);
            }

            // Skip the body itself, add every other child to the list
            if (!this.Equals(child)) objChildren.Add(child);
        }

        // Children of a planet or asteroid are placed by zoom limits instead of model distance, in
        // the ascending-distance order sorted above.
        if (objChildren.Count > 0 && (type == BodyType.Planet || type == BodyType.Asteroid))
        {
            // Now reassign children distances from this body equally up to zoom max (just one child then set to zoom target)
            float newDistance = zoomTarget;
            float maxDistance = zoomMax * 2;

            if (objChildren.Count == 1)
            {
                // A single child sits at zoomTarget. Its axis is tilted unless it is luna, because
                // luna has no axis object.
                objChildren[0].distance = newDistance;

                if (objChildren[0].name != "luna")
                {
                    // Set their new axis tilt
                    objChildren[0].objAxis.transform.rotation = Quaternion.Euler(this.stats.tilt - objChildren[0].stats.inclination, 0f, 0f);
                }
            }
            else
            {
                // Example: zoomTarget 6 and zoomMax 9 give a ceiling of 18. Three children give an
                // increment of 4, so they sit at 6, 10 and 14, and the last child stays short of
                // the ceiling.
                float incDist = (maxDistance - newDistance) / objChildren.Count();

                for (int i = 0; i < objChildren.Count; i++)
                {
                    objChildren[i].distance = newDistance + (i * incDist);

                    // Set their new axis tilt
                    objChildren[i].objAxis.transform.rotation = Quaternion.Euler(this.stats.tilt - objChildren[i].stats.inclination, 0f, 0f);
                }
            }
        }

        if (objChildren.Count > 0 && name != "earth" && name != "uranus")
        {
            // Takes the container of the first child and tilts it to this body's tilt.
            objMoons = objChildren[0].transform.parent;
            objMoons.eulerAngles = new Vector3(this.stats.tilt, 0f, 0f);
        }
    }

    /// <summary>
    /// Does nothing when the planet component is missing. Otherwise it resets size and rescales the
    /// shader's heights by the ratio of the new radius to the old.
    /// </summary>
    public void InitPlanet(SGT_Planet planet)
    {
        if (planet != null)
        {
            // Set the size
            size = Mathf.Clamp(stats.radius * 0.523f * 0.59f * SolarManager.planetScale, 0.05f, 99f);

            // Update planet shadow / ring sizes
            float planetChange = size / planet.SurfaceRadius;

            // Example: an old SurfaceRadius of 1 and a size of 0.5 give a ratio of 0.5, so an
            // atmosphere height of 0.2 becomes 0.1.
            planet.SurfaceRadius = size;
            planet.AtmosphereHeight = planet.AtmosphereHeight * planetChange;
            planet.CloudsHeight *= planetChange;

            // Places the body from OrbitMath using SolarManager.simDate, not the Julian date that
            // DoUpdate uses.
            transform.localPosition = OrbitMath.calcPlanetCoords(SolarManager.simDate, name, distance);

            if (planet.Shadow)
            {
                // Update shadow caster size (if they are using a ring as a shadow caster)
                if (planet.ShadowCasterType == SGT_Planet.ShadowCasterTypeEnum.Ring)
                {
                    SGT_Ring ring = planet.GetComponent<SGT_Ring>();
                    // When a ring is the shadow caster, the ring is scaled first and the caster
                    // then copies its new radius and width, so the two stay matched.
                    if (ring != null)
                    {
                        // Change the ring size first
                        ring.RingRadius *= planetChange;
                        ring.RingWidth *= planetChange;
                        ring.ShadowWidth *= planetChange;

                        // Now change the ring shadow caster size
                        planet.ShadowCasterRadius = ring.RingRadius;
                        planet.ShadowCasterWidth = ring.RingWidth;
                    }
                }
                else
                {
                    // Change just the shadow caster size
                    planet.ShadowCasterRadius *= planetChange;
                    // Without a ring caster, the existing caster values are scaled by the same
                    // ratio.
                    planet.ShadowCasterWidth *= planetChange;
                }
            }
        }
    }

    public void InitGasGiant(SGT_GasGiant gas)
    {
        if (gas != null)
        {
            // Set the size
            size = Mathf.Clamp(stats.radius * 0.523f * 0.59f * SolarManager.planetScale, 0.05f, 99f);

            // Update gas shadow / ring sizes

            float planetChange = size / gas.AtmosphereRadius;
            // The gas giant's ratio comes from AtmosphereRadius, which is then set to size.
            gas.AtmosphereRadius = size;

            transform.localPosition = OrbitMath.calcPlanetCoords(SolarManager.simDate, name, distance);

            // Any ring on the same object is scaled by that ratio as well.
            SGT_Ring ring = gas.GetComponent<SGT_Ring>();
            if (ring != null)
            {
                // Change the ring size
                ring.RingRadius *= planetChange;
                ring.RingWidth *= planetChange;
                ring.ShadowWidth *= planetChange;
            }
        }
    }

    void InitBodyData()
    {
        // Every entry below shares this one epoch.
        DateTime epoch = new DateTime(1990, 1, 1, 0, 0, 0, 0);

        switch (name)
        {
            // The sun keeps the empty BodyData.
            case "sol": break;
            // The values are passed positionally as period, epochLong, periLong, ecc, semiMajAxis,
            // inc and ascNode, followed by the isOuterPlanet flag.
            case "mercury": data = new BodyData(epoch, 0.240852, 60.750646, 77.299833, 0.205633, 0.387099, 7.00454, 48.21274, false); break;
            case "venus": data = new BodyData(epoch, 0.615211, 88.455855, 131.430236, 0.006778, 0.723332, 3.394535, 76.58982, false); break;
            case "earth": data = new BodyData(epoch, 1.00004, 99.403308, 102.768413, 0.016713, 1, 0, 0, false); break;
            case "mars": data = new BodyData(epoch, 1.880932, 240.739474, 335.874939, 0.093396, 1.523688, 1.849736, 49.480308, false); break;
            case "jupiter": data = new BodyData(epoch, 11.863075, 90.638185, 14.170747, 0.048482, 5.202561, 1.303613, 100.353142, true); break;
            case "saturn": data = new BodyData(epoch, 29.471362, 287.690033, 92.861407, 0.055581, 9.554747, 2.48898, 113.576139, true); break;
            case "uranus": data = new BodyData(epoch, 84.039492, 271.063148, 172.884833, 0.046321, 19.21814, 0.773059, 73.926961, true); break;
            case "neptune": data = new BodyData(epoch, 164.79246, 282.349556, 48.009758, 0.009003, 30.10957, 1.770646, 131.670599, true); break;
            case "pluto": data = new BodyData(epoch, 246.77027, 221.412700, 224.133000, 0.24624, 39.3414, 17.1420, 110.1440, true); break;
            // Any other name logs a message and keeps the uninitialised BodyData.
            default:
                Debug.Log("Body.InitBodyData: no data for body " + name);
                break;
        }
    }

    public void InitStar(SGT_Star star)
    {
        if (star != null)
        {
            // Every star body gets the same size, solScale.
            size = SolarManager.solScale;

            // Update star sizes
            float change = size / star.SurfaceRadius;

            // The surface is resized, and the atmosphere height is scaled by the same ratio.
            star.SurfaceRadius = size;
            star.AtmosphereHeight *= change;

            // The star is centred on its parent.
            star.transform.localPosition = Vector3.zero;

            SGT_Corona corona = star.GetComponentInChildren<SGT_Corona>();
            if (corona != null)
            {
                // Scales the corona's height by the same ratio and sets its radius to size.
                corona.MeshHeight *= change;
                corona.MeshRadius = size;
            }
        }
    }

    public void ReadXML(XmlNode root)
    {
        try
        {
            // Set Body Type from xml
            String t = root.Attributes["type"].Value;
            // An unrecognised value logs an error and leaves type unchanged.
            if (t == "star") { type = BodyType.Star; }
            else if (t == "planet") { type = BodyType.Planet; }
            else if (t == "moon") { type = BodyType.Moon; }
            else if (t == "asteroid") { type = BodyType.Asteroid; }
            else if (t == "comet") { type = BodyType.Comet; }
            else if (t == "info") { type = BodyType.Info; }
            else { Debug.LogError("Body.ReadXML: Unknown body type " + t); }

            // Attributes
            caption = root.Attributes["caption"].Value;
            // A missing type, caption or parent attribute throws on .Value. The catch below logs
            // it, and none of the remaining fields are read.
            parentName = root.Attributes["parent"].Value;
            
            foreach (XmlNode n in root.ChildNodes)
            {
                // Child nodes with other names are ignored. A repeated stats or model node
                // replaces the earlier one.
                if (n.Name == "layers") ReadLayers(n);
                else if (n.Name == "stats")
                {
                    stats = new BodyStats(n);
                }
                else if (n.Name == "model")
                {
                    model = new BodyModel(n);
                }
                else if (n.Name == "description")
                {
                    description = n.InnerText;
                }
                else if (n.Name == "composition")
                {
                    composition = n.InnerText;
                }
            }
        }
        catch (Exception msg)
        {
            // Logs the body name with the exception message instead of rethrowing.
            Debug.LogError(this.name + " " + msg.Message);
        }
    }
    
    void ReadLayers(XmlNode root)
    {
        foreach (XmlNode n in root.ChildNodes)
        {
            if (n.Name == "layer")
            {
                // Only "layer" children are turned into BodyLayer entries.
                layers.Add(new BodyLayer(n));
            }
        }
    }

    // Data classes

    public class BodyModel : XMLData
    {
        public string model;
        public string mat;
        public string texture;
        public int offset;
        public string effect;
        public Color colour;
        public float distance;
        public float minDist;
        public float maxDist;

        public BodyModel(XmlNode root)
        {
            // Missing distance attributes fall back to 0.
            distance = ReadFloat(root.Attributes["distance"], 0f);
            minDist = ReadFloat(root.Attributes["minDist"], 0f);
            maxDist = ReadFloat(root.Attributes["maxDist"], 0f);

            // The colour read here is the one Init passes to the label.
            colour = ReadColour(root.Attributes["colour"]);
        }
    }

    public class BodyData : XMLData
    {
        public DateTime epoch;
        public double period;
        public double epochLong;
        public double periLong;
        public double ecc;
        public double semiMajAxis;
        public double inc;
        public double ascNode;
        public bool isOuterPlanet;
        public bool isInitialised;

        public BodyData()
        {
            // Marks data that InitBodyData never filled.
            isInitialised = false;
        }

        public BodyData(DateTime epoch, double period, double epochLong, double periLong, double ecc, double semiMajAxis, double inc, double ascNode, bool isOuterPlanet)
        {
            this.epoch = epoch;
            this.period = period;
            this.epochLong = epochLong;
            this.periLong = periLong;
            this.ecc = ecc;
            this.semiMajAxis = semiMajAxis;
            this.inc = inc;
            this.ascNode = ascNode;
            this.isOuterPlanet = isOuterPlanet;

            // Marks the data as filled.
            isInitialised = true;
        }
    }

    public class BodyStats : XMLData
    {
        public float radius;
        public string radiusDisplay;
        public float volume;
        public string volumeDisplay;
        public float mass;
        public string massDisplay;
        public string densityCaption;
        public string densityDisplay;
        public float day;
        public float dayText;       // Replace 0.y days with eg 5.8 Earth Hours
        public string dayCaption;
        public float year;
        public bool isYearVisible;
        public float gravity;
        public float escVelocity;
        public float temp;
        public float brightness;
        public float tilt;
        public float magnitude;
        public string starClass;
        public float starAge;
        public float semiMajorAxis;
        public bool isSemiMajorAxisVisible;
        public float eccentricity;
        public bool isEccentricityVisible;
        public float inclination;
        public bool isInclinationVisible;
        public String atmosphereCaption;
        public String atmosphereDisplay;
        public bool isTidallyLocked;            // If day = year

        public BodyStats(XmlNode root)
        {
            // Matches child nodes by name. Any stat with no node keeps its default: 0, false or
            // null.
            foreach (XmlNode n in root.ChildNodes)
            {
                if (n.Name == "radius")
                {
                    radius = ReadFloat(n.Attributes["value"], 0f);
                    radiusDisplay = ReadString(n.Attributes["display"]);
                }
                else if (n.Name == "volume")
                {
                    volume = ReadFloat(n.Attributes["value"], 0f);
                    volumeDisplay = ReadString(n.Attributes["display"]);
                }
                else if (n.Name == "mass")
                {
                    mass = ReadFloat(n.Attributes["value"], 0f);
                    massDisplay = ReadString(n.Attributes["display"]);
                }
                else if (n.Name == "density")
                {
                    densityCaption = ReadString(n.Attributes["caption"]);
                    densityDisplay = ReadString(n.Attributes["display"]);
                }
                else if (n.Name == "day")
                {
                    day = ReadFloat(n.Attributes["value"], 0f);
                    dayCaption = ReadString(n.Attributes["caption"]);
                }
                else if (n.Name == "year")
                {
                    year = ReadFloat(n.Attributes["value"], 0f);
                    isYearVisible = ReadBool(n.Attributes["visible"], false);
                }
                else if (n.Name == "gravity")
                {
                    gravity = ReadFloat(n.Attributes["value"], 0f);
                }
                else if (n.Name == "escVelocity")
                {
                    escVelocity = ReadFloat(n.Attributes["value"], 0f);
                }
                else if (n.Name == "temp")
                {
                    temp = ReadFloat(n.Attributes["value"], 0f);
                }
                else if (n.Name == "brightness")
                {
                    brightness = ReadFloat(n.Attributes["value"], 0f);
                }
                else if (n.Name == "tilt")
                {
                    tilt = ReadFloat(n.Attributes["value"], 0f);
                }
                else if (n.Name == "magnitude")
                {
                    magnitude = ReadFloat(n.Attributes["value"], 0f);
                }
                else if (n.Name == "starClass")
                {
                    starClass = ReadString(n.Attributes["value"]);
                }
                else if (n.Name == "starAge")
                {
                    starAge = ReadFloat(n.Attributes["value"], 0f);
                }
                else if (n.Name == "semiMajorAxis")
                {
                    semiMajorAxis = ReadFloat(n.Attributes["value"], 0f);
                    isSemiMajorAxisVisible = ReadBool(n.Attributes["visible"], false);
                }
                else if (n.Name == "eccentricity")
                {
                    eccentricity = ReadFloat(n.Attributes["value"], 0f);
                    isEccentricityVisible = ReadBool(n.Attributes["visible"], false);
                }
                else if (n.Name == "inclination")
                {
                    inclination = ReadFloat(n.Attributes["value"], 0f);
                    isInclinationVisible = ReadBool(n.Attributes["visible"], false);
                }
                else if (n.Name == "atmosphere")
                {
                    atmosphereCaption = ReadString(n.Attributes["caption"]);
                    atmosphereDisplay = ReadString(n.Attributes["display"]);
                }
            }

            // Computed after the loop, so it compares the final values. If neither a day nor a
            // year node is present, both are 0 and the body counts as tidally locked.
            isTidallyLocked = day == year;

        }
    }

    public class BodyLayer : XMLData
    {
        public string colour;            // Colour in Hex
        public string caption;
        public float width;             // % of the radius thats covered by the layer

        public BodyLayer(XmlNode root)
        {
            // Missing attributes fall back to ReadString's result, and to 0 for width.
            caption = ReadString(root.Attributes["caption"]);
            width = ReadFloat(root.Attributes["width"], 0f);
            colour = ReadString(root.Attributes["colour"]);
        }
    }
}
