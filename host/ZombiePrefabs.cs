// The zombie prefabs (GameSettings.AllZombies), the boss and their parts: head, limbs, helmets, blood.
using UnityEngine;
using UnityEngine.AI;

namespace Host
{
    public static class ZombiePrefabs
    {
        /// <summary>
        /// Create makes one prefab per kind, numbered 0 to 5.
        /// </summary>
        public const int Kinds = 6;

        public static GameObject[] Create()
        {
            var zombies = new GameObject[Kinds];
            // On a miss Prefab runs the lambda at once, so it still sees this pass's i; a live
            // cached prefab is returned without building.
            for (int i = 0; i < Kinds; i++) zombies[i] = SceneKit.Prefab("Zombie" + i, () => Build(SceneKit.Template("Zombie" + i), i, "zombie" + i));
            return zombies;
        }

        public static GameObject Boss(GameObject root)
        {
            // Build must come first, because it adds the CharacterDamage and NPCAttack changed
            // here; the boss is kind 0 with 1500 hit points and attack damage raised from 3 to 15.
            Build(root, 0, "boss").GetComponent<CharacterDamage>().hitPoints = 1500f;
            root.AddComponent<bossControll>();
            root.GetComponent<NPCAttack>().damage = 15f;
            root.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            return root;
        }

        /// A zombie of a kind on the given root: body collider, damage, brain, attack, agent, animator with a walking
        /// clip (root motion), a head that takes headshots and limbs that take a quarter of the hit points.
        public static GameObject Build(GameObject root, int kind, string portrait)
        {
            var t = root.transform;
            var body = root.AddComponent<CapsuleCollider>();
            // A 1.8 tall capsule centred at 0.9 spans from the feet at 0 to 1.8.
            body.center = new Vector3(0f, 0.9f, 0f); body.height = 1.8f; body.radius = 0.4f;
            var damage = root.AddComponent<CharacterDamage>();
            damage.zombieNum = kind;
            damage.anfas = SceneKit.Sprite(portrait);
            // Helmet caches by name, so every zombie shares the same three helmet prefabs.
            damage.helmet1 = Helmet("Helmet1");
            damage.helmet2 = Helmet("Helmet2");
            damage.helmet3 = Helmet("Helmet3");
            // Blood and ParticleFlow get the same prefab.
            damage.blood = damage.ParticleFlow = Particle("Blood");
            damage.ParticleHit = Particle("HitSpark");
            root.AddComponent<AI>();
            root.AddComponent<NPCAttack>().damage = 3f;
            var agent = root.AddComponent<NavMeshAgent>();
            agent.speed = 2.5f; agent.stoppingDistance = 1.2f;
            root.AddComponent<Animator>();
            EngineHost.AddClip(root, "walk", 1.2f, null, new Vector3(0f, 0f, 1.4f));
            root.AddComponent<AudioSource>().clip = SceneKit.Clip("zombie_growl");
            SceneKit.Obj("Mesh", t, typeof(SkinnedMeshRenderer));
            // The head collider at 1.7 overlaps the top of the body capsule; the spine and leg
            // parts are flagged through their HITligaments fields.
            Part("Head", t, new Vector3(0f, 1.7f, 0f)).AddComponent<headShot>();
            Part("Spine", t, new Vector3(0f, 1.1f, 0f)).AddComponent<HITligaments>().spine = true;
            Part("LeftArm", t, new Vector3(-0.25f, 1.45f, 0f)).AddComponent<HITligaments>();
            Part("RightArm", t, new Vector3(0.25f, 1.45f, 0f)).AddComponent<HITligaments>();
            Part("LeftLeg", t, new Vector3(-0.12f, 0.5f, 0f)).AddComponent<HITligaments>().legs = true;
            Part("RightLeg", t, new Vector3(0.12f, 0.5f, 0f)).AddComponent<HITligaments>().legs = true;
            return root;
        }

        static GameObject Part(string name, Transform parent, Vector3 at)
        {
            // Each part is a capsule of radius 0.15 and height 0.4, centred on its local offset.
            var go = SceneKit.Obj(name, parent, typeof(CapsuleCollider));
            go.transform.localPosition = at;
            var c = go.GetComponent<CapsuleCollider>(); c.radius = 0.15f; c.height = 0.4f;
            return go;
        }

        /// <summary>
        /// Built once per name and reused while the cached prefab is alive.
        /// </summary>
        static GameObject Helmet(string name) => SceneKit.Prefab(name, () =>
        {
            var go = SceneKit.Template(name, typeof(SphereCollider), typeof(Rigidbody), typeof(AudioSource), typeof(helmet));
            go.GetComponent<AudioSource>().clip = SceneKit.Clip("helmet_hit");
            return go;
        });

        static GameObject Particle(string name) => SceneKit.Prefab(name, () => SceneKit.Template(name, typeof(ParticleSystem), typeof(destroyParticle)));
    }
}
