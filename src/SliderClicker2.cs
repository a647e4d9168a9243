/*
 * Scrolls objekat_koji_se_pomera along its local y axis with mouse or touch drags, then eases and
 * snaps it to a grid of step korak inside levo_kraj..desno_kraj. Each frame handles exactly one
 * phase in priority order: press, release, dragging while held (bool_prst_dole), then coasting
 * after release (bool_prst_gore). A press found by physics raycast on a child of parent_od_dugmica
 * or on pozadina_za_kliktanje starts tracking as a potential click. Moving more than
 * granica_za_klik turns it into a drag. A release that is still a click raycasts again and passes
 * the hit child's index to Kliknuto_Dugme. A release after a drag estimates a speed, and the
 * coasting phase eases toward a target it snaps once and then clamps into range.
 */
using UnityEngine;
using UnityEngine.UI;
public class SliderClicker2 : MonoBehaviour
{
    public Transform objekat_koji_se_pomera;

    public Transform parent_od_dugmica;
    public Transform pozadina_za_kliktanje;
    // ----------------------------------

    private bool pustena_animacija_dugmeta = false;
    /// <summary>
    /// Button whose "Bounce3" animation is replayed on release while pustena_animacija_dugmeta is
    /// true.
    /// </summary>
    private Transform transform_koji_se_animira = null;

    /// <summary>
    /// Ensures the grid snap in the coasting phase runs only once per release; reset when a drag
    /// ends.
    /// </summary>
    private bool prosao_kroz_petlju = false;
    /// <summary>
    /// Grid step for snapping, set to 0.8 in Setuj_Vrednosti.
    /// </summary>
    private float korak;
    private float levo_kraj;
    private float desno_kraj;
    private float razlika_po_x;
    private float razlika_po_y;
    /// <summary>
    /// Signed speed, positive toward larger y. It is estimated on release, decays by 10% per frame
    /// while coasting, and its sign picks the direction in which the target rounds to the grid.
    /// </summary>
    private float brzina_kretanja;
    /// <summary>
    /// Each list keeps its own pressed state, so a press on one list does not drag another.
    /// </summary>
    public bool bool_prst_dole = false;
    private bool bool_prst_gore = false;
    private bool potencijalni_klik = false;
    private Vector3 pocetna_pozicija_misa;
    private Vector3 trenutna_pozicija_misa;
    private Vector3 pocetna_pozicija_objekta_koji_se_pomera;
    private Vector3 trenutna_pozicija_objekta_koji_se_pomera;
    private Vector3 krajnja_pozicija_objekta_koji_se_pomera;
    private Vector3 temp_pozicija_misa;
    /// <summary>
    /// Snapping waits until the absolute speed falls below this value.
    /// </summary>
    private float granicna_brzina=2f;
    private Vector3 granica_pozicije;
    /// <summary>
    /// Remembers the sign of the last non-zero release speed, so a release at exactly zero speed
    /// still snaps in a definite direction.
    /// </summary>
    private bool prethodno_isao_na_desno = true;
    /// <summary>
    /// Upper end of the scroll range; the lower end is always 0.
    /// </summary>
    public float granica_;
    /// <summary>
    /// Movement in world units on either axis beyond which a press stops being a click and becomes
    /// a drag.
    /// </summary>
    private float granica_za_klik = .3f;
    // ---------------------------------


   
    private void Prst_Dole_Na_Dugme(int indeks)
    {
    }

   
    private void Prst_Gore_Dugme()
    {
    }

  


    public void Dugme_Selektovano(int indeks)
    {
    }

    public void Deselektuj_Sve_Dugmice()
    {
    }
    private void Klik_na_dole_na_dugme(Transform dugme)
    {

        transform_koji_se_animira = dugme;

        
    }
    private void Kliknuto_Dugme(int indeks_dugmeta)
    {
    }

    private void Kliknuto_OK()
    {
       
    }

    private void Kliknuto_Back()
    {
        
    }
    // -------------------------------

    private void OnEnable()
    {
        // Every enable resets the list to the local origin before the range and saved positions
        // are taken from it.
        objekat_koji_se_pomera.localPosition = new Vector3(0, 0, 0);
        Setuj_Vrednosti(30);
    }

    /// <summary>
    /// Takes its range from granica_, and all three saved positions become the current local
    /// position.
    /// </summary>
    private void Setuj_Vrednosti(int broj_elemenata)
    {
        korak = .8f;
        levo_kraj = 0;
        desno_kraj = granica_;

        trenutna_pozicija_objekta_koji_se_pomera = new Vector3(objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
        pocetna_pozicija_objekta_koji_se_pomera = new Vector3(objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
        krajnja_pozicija_objekta_koji_se_pomera = new Vector3(objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);

    }

   
    void Update()
    {


        if (Input.GetMouseButtonDown(0))
        {
            
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;


            if (Physics.Raycast(ray, out hit))
            {
                
                // The loop runs to childCount inclusive: indexes below childCount test the
                // buttons, and the extra pass, or every pass when parent_od_dugmica's own
                // BoxCollider is disabled, tests the background instead.
                for (int i = 0; i < (parent_od_dugmica.childCount + 1); i++)
                {
                    if (i < parent_od_dugmica.childCount && parent_od_dugmica.GetComponent<BoxCollider>().enabled)
                    {
                        if (hit.transform == parent_od_dugmica.GetChild(i))
                        {
                            // A press that lands while the list is still coasting is not treated
                            // as a click; it also sets bool_prst_gore false, which stops the
                            // coast.
                            if (!bool_prst_gore)
                            {
                                potencijalni_klik = true;
                                Prst_Dole_Na_Dugme(i);

                            }
                            bool_prst_dole = true;
                            bool_prst_gore = false;
                            pocetna_pozicija_misa = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                            trenutna_pozicija_misa = pocetna_pozicija_misa;
                            trenutna_pozicija_objekta_koji_se_pomera = new Vector3(objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
                            pocetna_pozicija_objekta_koji_se_pomera = new Vector3(objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
                            razlika_po_x = 0;
                            razlika_po_y = 0;
                        }
 
                    }
                    else
                    {
                       

                        if (hit.transform == pozadina_za_kliktanje)
                        {

                            if (!bool_prst_gore)
                            {
                                potencijalni_klik = true;

                            }
                            bool_prst_dole = true;
                            bool_prst_gore = false;
                            pocetna_pozicija_misa = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                            trenutna_pozicija_misa = pocetna_pozicija_misa;
                            trenutna_pozicija_objekta_koji_se_pomera = new Vector3(objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
                            pocetna_pozicija_objekta_koji_se_pomera = new Vector3(objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
                            razlika_po_x = 0;
                            razlika_po_y = 0;
                        }
                        

                    }
                }

            }

            

        }

        // -------------------------------------- *********** -------------------------------KLIKNULA MISA
        else if (Input.GetMouseButtonUp(0))
        {
           
            Prst_Gore_Dugme();

            if (pustena_animacija_dugmeta)
            {
                transform_koji_se_animira.GetComponent<Animation>()["Bounce3"].time = 0;
                transform_koji_se_animira.GetComponent<Animation>().Play("Bounce3");

                pustena_animacija_dugmeta = false;
            }

            // A release that still counts as a click raycasts again and reports the child under
            // the pointer now; a release over nothing reports no button, and coasting then starts
            // with the old target and speed.
            if (bool_prst_dole && potencijalni_klik)
            {
                bool_prst_dole = false;
                bool_prst_gore = true;

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;


                if (Physics.Raycast(ray, out hit))
                {

                    for (int i = 0; i < (parent_od_dugmica.childCount); i++)
                    {
                        if (i < parent_od_dugmica.childCount)
                        {
                            if (hit.transform == parent_od_dugmica.GetChild(i))
                            {
                                Kliknuto_Dugme(i);
                            }
                        }

                    }
                }
            }

            // prst je dole bio
            else if (bool_prst_dole)
            {
                prosao_kroz_petlju = false;
                // The drag target leads the object, which moves 20% of the gap each frame, so the
                // remaining gap measures the drag speed. Example: target 2.0, position 1.8 and
                // deltaTime 0.016 give 0.05*0.2/0.016 = 0.625, and the new target becomes
                // 1.8+0.625 = 2.425.
                brzina_kretanja = .05f * (trenutna_pozicija_objekta_koji_se_pomera.y - objekat_koji_se_pomera.localPosition.y) / Time.deltaTime;

                bool_prst_dole = false;
                bool_prst_gore = true;



                // When released past an end, the target becomes that end, and a small speed points
                // back into range.
                if (objekat_koji_se_pomera.localPosition.y < levo_kraj)
                {
                    krajnja_pozicija_objekta_koji_se_pomera.y = levo_kraj;

                    brzina_kretanja = .1f;
                }
                else if (objekat_koji_se_pomera.localPosition.y > desno_kraj)
                {
                    krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj;
                    brzina_kretanja = -.1f;
                }
                else
                {

                    krajnja_pozicija_objekta_koji_se_pomera.y = objekat_koji_se_pomera.localPosition.y + brzina_kretanja;
                   
                }

                if (brzina_kretanja > 0)
                {
                    prethodno_isao_na_desno = false;
                }
                else if (brzina_kretanja < 0)
                {
                    prethodno_isao_na_desno = true;
                }

            }


        }


        //-------------------------------------- *********** -------------------------------PRST JE DOLE
       else  if (bool_prst_dole)
        {
            trenutna_pozicija_misa = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            razlika_po_x = trenutna_pozicija_misa.x - pocetna_pozicija_misa.x;
            razlika_po_y = trenutna_pozicija_misa.y - pocetna_pozicija_misa.y;


            if (potencijalni_klik)
            {
                if (razlika_po_x > granica_za_klik || razlika_po_x < -granica_za_klik || razlika_po_y > granica_za_klik || razlika_po_y < -granica_za_klik)
                {
                    
                    
                   
                    potencijalni_klik = false;

                    Prst_Gore_Dugme();
                    
                }

            }

            if (!potencijalni_klik)
            {
                // The list follows the pointer's vertical movement from where the press started;
                // horizontal movement only counts toward cancelling the click.
                trenutna_pozicija_objekta_koji_se_pomera.y = razlika_po_y + pocetna_pozicija_objekta_koji_se_pomera.y;

                // Overscroll is capped: once the target goes more than 1.25 past an end, it is set
                // to 1 past it. Example: with desno_kraj 5, a target of 6.3 becomes 6.
                if (trenutna_pozicija_objekta_koji_se_pomera.y < (levo_kraj - 1.25f))
                {
                    trenutna_pozicija_objekta_koji_se_pomera.y = levo_kraj - 1f;
                }

                if (trenutna_pozicija_objekta_koji_se_pomera.y > (desno_kraj + 1.25f))
                {
                    trenutna_pozicija_objekta_koji_se_pomera.y = desno_kraj + 1f;
                }

                // Moves 20% of the remaining distance each frame, so the smoothing depends on
                // frame rate.
                objekat_koji_se_pomera.localPosition = Vector3.Lerp(objekat_koji_se_pomera.localPosition, trenutna_pozicija_objekta_koji_se_pomera, .2f);
            }
            

        }
        else if (bool_prst_gore)
        {
            // Speed decays 10% per frame, while the object closes 17% of the gap to the target
            // each frame.
            brzina_kretanja = Mathf.Lerp(brzina_kretanja, 0, .1f);

            objekat_koji_se_pomera.localPosition = Vector3.Lerp(objekat_koji_se_pomera.localPosition, krajnja_pozicija_objekta_koji_se_pomera, .17f);


            // Snapping waits until the speed drops below granicna_brzina and runs only when the
            // target lies strictly inside the range. A target set exactly to an end by the release
            // skips it.
            if (Mathf.Abs(brzina_kretanja) < granicna_brzina && !prosao_kroz_petlju && krajnja_pozicija_objekta_koji_se_pomera.y > levo_kraj && krajnja_pozicija_objekta_koji_se_pomera.y < desno_kraj)
            {
                if (Mathf.Abs(brzina_kretanja) > .2f)
                {
                    int i = 0;

                    if (brzina_kretanja > 0)
                    {
                        // Positive speed rounds the target up to the grid counted from levo_kraj.
                        // Example: levo_kraj 0, korak 0.8 and target 2.425 stop the loop at i=4
                        // (3.2), because 2.4 is still below 2.425.
                        while (krajnja_pozicija_objekta_koji_se_pomera.y > (levo_kraj + i * korak))
                        {
                            i++;
                        }
                        krajnja_pozicija_objekta_koji_se_pomera.y = i * korak + levo_kraj;
                        prosao_kroz_petlju = true;
                    }
                    else if (brzina_kretanja < 0)
                    {
                        // Negative speed rounds down to the grid counted from desno_kraj. This
                        // grid matches the one from levo_kraj only when granica_ is a multiple of
                        // 0.8.
                        while (krajnja_pozicija_objekta_koji_se_pomera.y < (desno_kraj - i * korak))
                        {
                            i++;
                        }
                        krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj - i * korak;
                        prosao_kroz_petlju = true;
                    }
                }
                else
                {
                    int i = 0;
                    if (brzina_kretanja > 0 || (brzina_kretanja == 0 && !prethodno_isao_na_desno))
                    {
                        
                        // A slow release is given a fixed speed of 1.5 in the chosen direction. At
                        // 10% decay, this takes 22 frames to fall below 0.15 (1.5*0.9^22 ≈ 0.148),
                        // when the settle branch below takes over.
                        brzina_kretanja = 1.5f;
                        while (krajnja_pozicija_objekta_koji_se_pomera.y > (levo_kraj + i * korak))
                        {
                            i++;
                        }
                        krajnja_pozicija_objekta_koji_se_pomera.y = i * korak + levo_kraj;
                        prosao_kroz_petlju = true;
                    }
                    else if (brzina_kretanja < 0 || (brzina_kretanja == 0 && prethodno_isao_na_desno))
                    {
                        brzina_kretanja = -1.5f;
                        while (krajnja_pozicija_objekta_koji_se_pomera.y < (desno_kraj - i * korak))
                        {
                            i++;
                        }
                        krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj - i * korak;
                        prosao_kroz_petlju = true;
                    }
                }
                
            }
            else if (Mathf.Abs(brzina_kretanja) < .15f)
            {
                // If the object is still past an end, the target is pulled to that end and
                // coasting continues until it is back inside.
                if (objekat_koji_se_pomera.localPosition.y < (levo_kraj - 0.001f))
                {

                    krajnja_pozicija_objekta_koji_se_pomera.y = levo_kraj;
                }

                else if (objekat_koji_se_pomera.localPosition.y > (desno_kraj + 0.001f))
                {
                    krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj;
                }
                else
                {
                    brzina_kretanja = 0;
                    bool_prst_gore = false;
                    // Settling ends coasting and jumps the object straight to the clamped target.
                    // After 22 frames at 17% per frame, about 1.7% of the original gap (0.83^22)
                    // is left to jump.
                    krajnja_pozicija_objekta_koji_se_pomera.y = Mathf.Clamp(krajnja_pozicija_objekta_koji_se_pomera.y, levo_kraj, desno_kraj);

                    if (objekat_koji_se_pomera.localPosition != krajnja_pozicija_objekta_koji_se_pomera)
                    {
                        objekat_koji_se_pomera.localPosition = krajnja_pozicija_objekta_koji_se_pomera;
                    }
                }
            }

            // ako se izgubi
            if (objekat_koji_se_pomera.localPosition.y > desno_kraj + 2f)
            {
                trenutna_pozicija_objekta_koji_se_pomera.y = desno_kraj + 2f;
                objekat_koji_se_pomera.localPosition = trenutna_pozicija_objekta_koji_se_pomera;
                krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj;

            }
            else if (objekat_koji_se_pomera.localPosition.y < levo_kraj - 2f)
            {
                trenutna_pozicija_objekta_koji_se_pomera.y = levo_kraj - 2f;
                objekat_koji_se_pomera.localPosition = trenutna_pozicija_objekta_koji_se_pomera;
                krajnja_pozicija_objekta_koji_se_pomera.y = levo_kraj;
            }

        }

    }
}
