/*
 * Fires a projectile on a left click to the right of the tower and after the cooldown. A fading
 * slider shows the cooldown, and a second slider shows hit points and fades in once the tower is
 * damaged. Awake publishes the instance before Start caches components, so other scripts can call
 * Damage through Tower.instance. Reaching zero hit points loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tower : MonoBehaviour {

    public static Tower instance;
	public float maxHitPoints = 200f;
    private float hitPoints;
	public float cooldown = 1f, preferredAngle = 30f,
		projectileSpeed = 5f, timeMultiplier = .2f;
	public Transform rightPos;
	public GameObject projectilePrefab;
    public Slider slider, healthSlider;
    private CanvasGroup sliderAlpha, healthSliderAlpha;
	private Transform tr;
	private float nextTime, gravity;
    private Camera cam;

    void Awake() {
        instance = this;
    }

	void Start () {
		tr = transform;
        sliderAlpha = slider.GetComponent<CanvasGroup>();
        healthSliderAlpha = healthSlider.GetComponent<CanvasGroup>();
        cam = Camera.main;
		gravity = Mathf.Abs(Physics2D.gravity.y);
        hitPoints = maxHitPoints;
        healthSlider.maxValue = hitPoints;
        healthSlider.value = hitPoints;
	}

    void Update() {
        if (Input.GetMouseButtonDown(0) && !GameManager._singleton.stop) {
            // Clicks in the top fifth of the screen are ignored.
            if (Input.mousePosition.y < Screen.height * 0.8f) {
                if (Time.time >= nextTime) {
                    Vector2 desiredLocalPos = cam.ScreenToWorldPoint(Input.mousePosition) - tr.position;
                    if (desiredLocalPos.x > 0) {
                        Rigidbody2D p = Instantiate(projectilePrefab, tr.position, Quaternion.identity)
                            .GetComponent<Rigidbody2D>();
                        // Flight time grows with the square root of horizontal distance, so a
                        // target x of 4 with a multiplier of 0.2 gives a time of 0.4 and an xVel
                        // of 10.
                        float time = Mathf.Sqrt(desiredLocalPos.x) * timeMultiplier;
                        float xVel = desiredLocalPos.x / time;
                        // Solves y = vy*t - g*t²/2 for vy, using the gravity magnitude cached in
                        // Start, so the projectile reaches the clicked point at that time.
                        float yVel = (gravity * time * time + 2f * desiredLocalPos.y) / (2f * time);
                        p.velocity = new Vector2(xVel, yVel);
                        nextTime = Time.time + cooldown;
                    }
                }
            }
        }
        float f = sliderAlpha.alpha;
        // The cooldown slider fades out when the tower is ready to fire and fades in while it
        // recharges, filling from 0 to 1 over the cooldown.
        if (Time.time >= nextTime) {
            f -= 2f * Time.deltaTime;
            slider.value = 1f;
        }
        else {
            f += 2f * Time.deltaTime;
            slider.value = 1f - (nextTime - Time.time) / cooldown;
        }
        f = Mathf.Clamp01(f);
        sliderAlpha.alpha = f;
        if (hitPoints < maxHitPoints) {
            f = healthSliderAlpha.alpha;
            f += 2f * Time.deltaTime;
            f = Mathf.Clamp01(f);
            healthSliderAlpha.alpha = f;
        }
    }

    public void Damage(float amount) {
        hitPoints -= amount;
        healthSlider.value = hitPoints;
        if (hitPoints <= 0) {
            Application.LoadLevel(1);
        }
    }

}
