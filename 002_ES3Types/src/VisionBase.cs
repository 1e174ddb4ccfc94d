/*
 * Draws a sight cone as a fan mesh that follows a target and is clipped by obstacles. Each time
 * the refresh interval elapses, Update moves the cone onto the ground under its target. It then
 * casts a spread of rays across the field of view and rebuilds the mesh from where they stop.
 * Finally it turns the cone toward the target. Subclasses supply the angle and range and switch
 * the material between patrol and attack.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class VisionBase : MonoBehaviour
{
    [Header("|-Component-|")]
    [SerializeField] private Transform       _target;
    [SerializeField] private MeshFilter      _meshFilter;
    [SerializeField] private MeshRenderer    _meshRenderer;
    [SerializeField] private LayerMask       _obstacle_mask;
    [SerializeField] private LayerMask       _ground_mask;
    [SerializeField] private Vector3         _positionOffset;
    [SerializeField] protected Transform[]   _ignoreAliveCharacters = new Transform[0];

    [Header("|-Status-|")]
    [SerializeField] private int             _precision;
    [SerializeField] private float           _refreshRate;

    [Header("|-Status-|")]
    [SerializeField] private Material        _patrolMaterial;
    [SerializeField] private Material        _attackMaterial;

    /// <summary>
    /// Time gathered since the last rebuild; the mesh is rebuilt only once this reaches
    /// _refreshRate.
    /// </summary>
    private float              _timer;
    private float              _rayDistance;
    private CustomList<Vector3> _vertices;
    private int _size;
    private float _step;
    private int _vertexCount;
    private Mesh _mesh;

    protected CharacterTeam Team { get; private set; } = CharacterTeam.Enemy;

    /// <summary>
    /// Both are read once in Start, so an override must return its final value by then; later
    /// changes are ignored.
    /// </summary>
    protected virtual float FovAngle         => default;
    protected virtual float DistanceToAttack => default;

    public MeshRenderer MeshRenderer => _meshRenderer;
    
    protected virtual void Start()
    {
        _vertices  = new CustomList<Vector3>(_precision);
        // One centre vertex plus the precision + 1 ray end points.
        _vertexCount = _precision + 2;
        _rayDistance = DistanceToAttack;
        // The fan has _precision triangles of three indices each, e.g. precision 4 gives 12
        // indices.
        _size        = _precision * 3;
        _step        = FovAngle       / _precision;
    }

    protected virtual void OnDestroy()
    {
        // A cone destroyed before its first frame (a level replaced as it is built) has no list yet.
        _vertices?.Dispose();
        Destroy(_mesh);
    }

    protected virtual void Update()
    {
        if(_target == null) {
            Debug.LogWarning($"You need set target. GameObject name: {gameObject.name}");
            return;
        }
        
        _timer += Time.deltaTime;

        // Between refreshes nothing moves or turns; position, mesh and rotation all update
        // together here.
        if (_timer < _refreshRate) return;

        transform.position = GetGroundPoint() + _positionOffset;
        _timer             = default;

        // One mesh per cone, filled again on each refresh.
        var mesh     = _mesh != null ? _mesh : _mesh = new Mesh();
        var vertices = new Vector3[_vertexCount];
        var triangle = new int[_size];

        vertices[0] = Vector3.zero;
        _vertices.FastClear();

        float angle = default;

        // Runs _precision + 1 times, sweeping from -FovAngle/2 to +FovAngle/2. For example,
        // FovAngle 90 and precision 2 give angles -45, 0 and 45.
        for (int i = 0; i <= _precision; ++i)
        {
            switch (i)
            {
                case 0:
                    angle = -FovAngle / 2;
                    break;
                default:
                    angle += _step;
                    break;
            }
            
            // Built in local space, where forward is the cone's axis and the tangent sets the
            // sideways offset. Unclipped end points therefore lie on a flat edge at _rayDistance
            // ahead, not on an arc.
            var dir   = ((Vector3.forward * _rayDistance) + (Vector3.left * Mathf.Tan(Mathf.Deg2Rad * angle) * _rayDistance));
            var ray   = new Ray(transform.position, transform.TransformDirection(dir.normalized)).ToWorldSpace();
            var point = default(Vector3);

            var hit   = Physics.RaycastAll(ray, _rayDistance, _obstacle_mask);

            // With no hit, the end point stays the unclipped local point. Otherwise the hit point,
            // raised by one unit, is converted back into local space.
            point = hit.Length == 0
                    ? (Vector3.forward * _rayDistance) + (Vector3.left * Mathf.Tan(Mathf.Deg2Rad * angle) * _rayDistance)
                    : transform.InverseTransformPoint(hit[0].point + Vector3.up);

            _vertices.Add(point);
            vertices[i + 1] = point;
        }

        var k = 1;

        // Builds the fan (k, k+1, 0) around the centre vertex. For precision 2 this gives (1,2,0)
        // and (2,3,0).
        for (int i = 0; i < _size; i += 3)
        {
            triangle[i]   = k;
            triangle[i+1] = k+1;
            triangle[i+2] = 0;

            k += 1;
        }

        mesh.vertices  = vertices;
        mesh.triangles = triangle;

        _meshFilter.mesh = mesh;
        
        // Eases toward facing the target, using only a fraction of the turn per refresh.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(_target.position - transform.position).Y(), 5 * Time.deltaTime);
    }

    /// <summary>
    /// Puts the cone under the target and sets the team it looks out for enemies of.
    /// </summary>
    public void Initialize(Transform target, CharacterTeam team)
    {
        _target = target;
        Team = team;
        enabled = true;
    }

    public void Dispose()
    {
        _target = null;
        // Disabling the component stops Update, so the mesh keeps its last shape.
        enabled = false;
    }

    protected void SetColorVision(bool isAttack)
    {
        _meshRenderer.material = isAttack ? _attackMaterial : _patrolMaterial;
    }

    private Vector3 GetGroundPoint()
    {
        float distance = Vector3.Distance(_target.position, transform.position);
        
        // Casts down from the target against the ground layers and takes the point it hits.
        return new Ray(_target.position, Vector3.down * distance).Hit(1000, _ground_mask).point;
    }
}
