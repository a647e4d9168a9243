/*
 * Moves objekat_koji_se_pomera along its local y axis while mouse button 0 is dragged, then lets
 * it glide and settle on a grid between levo_kraj and desno_kraj. Update runs a small state
 * machine. A press on a child of parent_od_dugmica or on pozadina_za_kliktanje sets
 * bool_prst_dole, and holding drags the object. A release either reports a tap on a child or sets
 * bool_prst_gore and hands the object to the glide branch. OnEnable and SetujGranicu reset the
 * object to the origin and recompute the range, which stays 0 to 0 until SetujGranicu gives it a
 * width.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SliderClicker1 : MonoBehaviour
{

    public Transform objekat_koji_se_pomera;
    public Transform parent_od_dugmica;
    public Transform pozadina_za_kliktanje;


    bool pustena_animacija_dugmeta = false;

    Transform transform_koji_se_animira;

    /// <summary>
    /// Set once the glide target has been snapped to the grid, so the snap runs at most once per
    /// drag release; only a drag release clears it.
    /// </summary>
    bool prosao_kroz_petlju = false;

    /// <summary>
    /// Grid spacing in local units, counted up from levo_kraj or down from desno_kraj.
    /// </summary>
    float korak;

    float levo_kraj, desno_kraj;

    float razlika_po_x, razlika_po_y;
    /// <summary>
    /// Glide speed in local y units; its sign gives the direction, and it loses a tenth each frame
    /// while bool_prst_gore holds.
    /// </summary>
    float brzina_kretanja;


    /// <summary>
    /// True from a release until the object settles; a press while it is true still grabs the
    /// object but never arms a tap.
    /// </summary>
    bool bool_prst_gore = false;


    /// <summary>
    /// Each list keeps its own pressed state, so a press on one list does not drag another.
    /// </summary>
    public bool bool_prst_dole = false;


    /// <summary>
    /// True from a press until the pointer moves more than granica_za_klik on either axis; the drag
    /// moves the object only after that, and a release while it holds counts as a tap.
    /// </summary>
    bool potencijalni_klik;

    Vector3 pocetna_pozicija_misa;
    Vector3 trenutna_pozicija_misa;

    Vector3 pocetna_pozicija_objekta_koji_se_pomera;
    Vector3 trenutna_pozicija_objekta_koji_se_pomera;

    Vector3 krajnja_pozicija_objekta_koji_se_pomera;

    Vector3 temp_pozicija_misa;

    Vector3 granica_pozicije;
    /// <summary>
    /// Upper end of the range; at its default of 0 both ends coincide, so no grid snap happens and
    /// the object always returns to 0.
    /// </summary>
    float granica_ = 0;

    // promenljiva koja odredjuje granicnu brzinu iznad koje se slider vraca navise
    // a ispod koje se vraca u donju poziciju
    float granicna_brzina = 2f;

    /// <summary>
    /// Last glide direction from a drag release, read only when the speed is exactly zero at the
    /// snap; false after an upward fling, true after a downward one.
    /// </summary>
    bool prethodno_isao_na_desno = true;

    float granica_za_klik = 0.3f;
    

    void Prst_Dole_Na_Dugme(int indeks)
    {

    }

    void Prst_Gore_Dugme()
    {
    }



    public void Dugme_Selektovano(int indeks)
    {
    }

    public void Deselektuj_Sve_Dugmice()
    {
    }



    void Klik_na_dole_na_dugme(Transform dugme)
    {
        // anima dugmeta
        transform_koji_se_animira = dugme;
    }

    void Kliknuto_Dugme(int indeks_dugmeta)
    {
    }


    void Kliknuto_OK()
    {

    }

    void Kliknuto_Back()
    {
    }


    /// <summary>
    /// Sets the upper end, then moves the object back to the local origin before Setuj_Vrednosti,
    /// so the stored start and target positions match that origin.
    /// </summary>
    public void SetujGranicu(float x)
    {
        granica_ = x;
        Debug.Log("GRANICA" + granica_);
        objekat_koji_se_pomera.localPosition = new Vector3(0, 0, 0);
        Setuj_Vrednosti(30);
    }

    private void OnEnable()
    {
        objekat_koji_se_pomera.localPosition = new Vector3(0, 0, 0);
        Setuj_Vrednosti(30);
    }

    /// <summary>
    /// Fixes the spacing and the ends, then copies the current local position into the drag target,
    /// drag start and glide target, so none of them points at a position from before the reset.
    /// </summary>
    void Setuj_Vrednosti(int broj_elemenata)
    {
        korak = 0.8f;
        levo_kraj = 0;
        desno_kraj = granica_;
        

        trenutna_pozicija_objekta_koji_se_pomera = new Vector3((objekat_koji_se_pomera.localPosition.x), (objekat_koji_se_pomera.localPosition.y), (objekat_koji_se_pomera.localPosition.z));
        pocetna_pozicija_objekta_koji_se_pomera = new Vector3((objekat_koji_se_pomera.localPosition.x), (objekat_koji_se_pomera.localPosition.y), (objekat_koji_se_pomera.localPosition.z));
        krajnja_pozicija_objekta_koji_se_pomera = new Vector3((objekat_koji_se_pomera.localPosition.x), (objekat_koji_se_pomera.localPosition.y), (objekat_koji_se_pomera.localPosition.z));
    }


    // Update is called once per frame
    void Update()
    {
        // A press only arms dragging when the ray hits one of the buttons or the background; a
        // press on anything else, or on nothing, is ignored.
        if (Input.GetMouseButtonDown(0))
        {

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                for (int i = 0; i < parent_od_dugmica.childCount + 1; i++)
                {
                    if (i < parent_od_dugmica.childCount)
                    {
                        if (hit.transform == parent_od_dugmica.GetChild(i))
                        {
                            // While the object is still gliding, the press only catches it; a
                            // touch that stops the list does not select a button.
                            if (!bool_prst_gore)
                            {
                                potencijalni_klik = true;
                                Prst_Dole_Na_Dugme(i);
                            }


                            bool_prst_dole = true;
                            bool_prst_gore = false;


                            // The pointer's world position and the object's local position are
                            // both recorded at the press, and the drag later adds the pointer's y
                            // offset to this start.
                            pocetna_pozicija_misa = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                            trenutna_pozicija_misa = pocetna_pozicija_misa;


                            trenutna_pozicija_objekta_koji_se_pomera = new Vector3((objekat_koji_se_pomera.localPosition.x),
                                        (objekat_koji_se_pomera.localPosition.y), 
                                        (objekat_koji_se_pomera.localPosition.z));
                            pocetna_pozicija_objekta_koji_se_pomera = new Vector3((objekat_koji_se_pomera.localPosition.x),
                                        (objekat_koji_se_pomera.localPosition.y), 
                                        (objekat_koji_se_pomera.localPosition.z));


                            razlika_po_x = 0;
                            razlika_po_y = 0;
                        }
                    }
                    else if (hit.transform == pozadina_za_kliktanje)
                    {
                        if (!bool_prst_gore)
                        {
                            potencijalni_klik = true;
                        }


                        bool_prst_dole = true;
                        bool_prst_gore = false;


                        pocetna_pozicija_misa = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        trenutna_pozicija_misa = pocetna_pozicija_misa;


                        trenutna_pozicija_objekta_koji_se_pomera = new Vector3((objekat_koji_se_pomera.localPosition.x),
                                    (objekat_koji_se_pomera.localPosition.y), 
                                    (objekat_koji_se_pomera.localPosition.z));
                        pocetna_pozicija_objekta_koji_se_pomera = new Vector3((objekat_koji_se_pomera.localPosition.x),
                                    (objekat_koji_se_pomera.localPosition.y), 
                                    (objekat_koji_se_pomera.localPosition.z));


                        razlika_po_x = 0;
                        razlika_po_y = 0;
                    }
                }

            }
        }







        else if (Input.GetMouseButtonUp(0))
        {
            Prst_Gore_Dugme();

            // animacija dugmeta - dugme se vraca u pocetnu poziciju

            if (pustena_animacija_dugmeta)
            {
                transform_koji_se_animira.GetComponent<Animation>()["Bounce3"].time = 0;
                transform_koji_se_animira.GetComponent<Animation>().Play("Bounce3");
                pustena_animacija_dugmeta = false;
            }


            // A release that never moved past granica_za_klik is a tap: it enters the glide state
            // without changing the speed or the target, and reports the button under the release
            // point.
            if (bool_prst_dole && potencijalni_klik)
            {
                bool_prst_dole = false;
                bool_prst_gore = true;
                // stavlja se ono sto je potrebno kao da je mis gore



                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit))
                {
                    for (int i = 0; i < parent_od_dugmica.childCount; i++)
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
            else if(bool_prst_dole)
            {
                // ovde je sve kao da se povelo
                prosao_kroz_petlju = false;
                // Fling speed comes from how far the object still lags its drag target, because
                // the drag closes only a fifth of the gap each frame; a gap of 0.5 at 0.02 s per
                // frame gives 0.05 * 0.5 / 0.02 = 1.25, so the glide target lies 1.25 above the
                // current y.
                brzina_kretanja = 0.05f * (trenutna_pozicija_objekta_koji_se_pomera.y - objekat_koji_se_pomera.localPosition.y)/Time.deltaTime;
                bool_prst_dole = false;
                bool_prst_gore = true;

                

                
                // A release beyond either end ignores the fling: the target becomes that end, and
                // a speed of 0.1 pointing back inward records the direction.
                if (objekat_koji_se_pomera.localPosition.y < levo_kraj)
                {
                    krajnja_pozicija_objekta_koji_se_pomera.y = levo_kraj;
                    brzina_kretanja = 0.1f;
                }
                else if (objekat_koji_se_pomera.localPosition.y > desno_kraj)
                {
                    krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj;
                    brzina_kretanja = -0.1f;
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




        else if (bool_prst_dole)
        {
            // nalaze se razlike misa
            trenutna_pozicija_misa = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            razlika_po_x = (trenutna_pozicija_misa.x - pocetna_pozicija_misa.x);
            razlika_po_y = (trenutna_pozicija_misa.y - pocetna_pozicija_misa.y);


            //cestom linijom od g do d # razlike prema mestu gde se prst spustio
            if(potencijalni_klik)
            {
                // Moving more than 0.3 world units on either axis, for example 0.31 sideways with
                // no vertical motion, turns the press into a drag for good.
                if(razlika_po_x > granica_za_klik || razlika_po_x < -granica_za_klik ||
                   razlika_po_y > granica_za_klik || razlika_po_y < -granica_za_klik)
                {
                    potencijalni_klik = false;
                    Prst_Gore_Dugme();
                }
            }




            if (!potencijalni_klik)
            {
                // na osnovu razlika misa se menja pozicija objekta koji se pomera
                trenutna_pozicija_objekta_koji_se_pomera.y = (razlika_po_y + pocetna_pozicija_objekta_koji_se_pomera.y);
                // Past an end the drag target may go up to 1.25 beyond it, and beyond that it
                // jumps back to 1 past the end; with levo_kraj 0, a target of -1.1 stays, while
                // -1.3 becomes -1.
                if (trenutna_pozicija_objekta_koji_se_pomera.y < levo_kraj - 1.25f)
                {
                    trenutna_pozicija_objekta_koji_se_pomera.y = levo_kraj - 1f;
                }
                if (trenutna_pozicija_objekta_koji_se_pomera.y > desno_kraj + 1.25f)
                {
                    trenutna_pozicija_objekta_koji_se_pomera.y = desno_kraj + 1f;
                }


                // trenutna pozicija se interpolira i pomera se objekat_koji_se_pomera

                objekat_koji_se_pomera.localPosition = Vector3.Lerp(objekat_koji_se_pomera.localPosition, trenutna_pozicija_objekta_koji_se_pomera, 0.2f);
            }

        }


        // u kraj nakon pomeranja prsta
        else if (bool_prst_gore)
        {

            // prvo ide usporavanje pa pozicija smanjuje
            brzina_kretanja = Mathf.Lerp(brzina_kretanja, 0, 0.1f);


            // interpoliranja objekta koji se pokrece u krajnju poziciju
            objekat_koji_se_pomera.localPosition = Vector3.Lerp(objekat_koji_se_pomera.localPosition, krajnja_pozicija_objekta_koji_se_pomera, 0.17f);

            // The snap waits until the speed has decayed below granicna_brzina, and it runs only
            // while the glide target lies strictly inside the ends; a target at or past an end is
            // left to the settle branch below.
            if (Mathf.Abs(brzina_kretanja) < granicna_brzina && !prosao_kroz_petlju && krajnja_pozicija_objekta_koji_se_pomera.y > levo_kraj && krajnja_pozicija_objekta_koji_se_pomera.y < desno_kraj)
            {
                if (Mathf.Abs(brzina_kretanja) > 0.2f)
                {
                    int i = 0;
                    if (brzina_kretanja > 0)
                    {
                        // Rounds the target up to the next step from levo_kraj: with korak 0.8 and
                        // a target of 1.0, i stops at 2 and the target becomes 1.6.
                        while (krajnja_pozicija_objekta_koji_se_pomera.y > (levo_kraj + i * korak))
                        {
                            i++;
                        }
                        krajnja_pozicija_objekta_koji_se_pomera.y = i * korak + levo_kraj;
                        prosao_kroz_petlju = true;
                    }
                    else if (brzina_kretanja < 0)
                    {
                        // Rounds down along a grid counted from desno_kraj, which differs from the
                        // upward grid unless the range is a whole number of steps; with desno_kraj
                        // 3.0 the steps are 3.0, 2.2, 1.4, 0.6.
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
                    // A slow release still picks a direction, from the speed's sign or, when the
                    // speed is exactly zero, from prethodno_isao_na_desno.
                    if (brzina_kretanja > 0 || (brzina_kretanja == 0 && prethodno_isao_na_desno == false))
                    {
                        // A speed of 1.5 keeps the settle branch, which needs less than 0.15, away
                        // for about 22 frames of decay while the object closes in on the snapped
                        // target.
                        brzina_kretanja = 1.5f;
                        while (krajnja_pozicija_objekta_koji_se_pomera.y > (levo_kraj + i * korak))
                        {
                            i++;
                        }
                        krajnja_pozicija_objekta_koji_se_pomera.y = i * korak + levo_kraj;
                        prosao_kroz_petlju = true;
                    }
                    else if (brzina_kretanja < 0 || (brzina_kretanja == 0 && prethodno_isao_na_desno == true))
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
            else if (Mathf.Abs(brzina_kretanja) < 0.15f)
            {
                // Once the speed is nearly gone, an object more than 0.001 past an end gets that
                // end as its target and keeps gliding; otherwise it settles.
                if(objekat_koji_se_pomera.localPosition.y < levo_kraj - 0.001f)
                {
                    krajnja_pozicija_objekta_koji_se_pomera.y = levo_kraj;
                }
                else if(objekat_koji_se_pomera.localPosition.y > desno_kraj + 0.001f)
                {
                    krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj;
                }
                else
                {
                    // Settled: the position is set exactly, within the ends, and Update stays
                    // idle until the next press.
                    brzina_kretanja = 0;
                    krajnja_pozicija_objekta_koji_se_pomera.y = Mathf.Clamp(krajnja_pozicija_objekta_koji_se_pomera.y, levo_kraj, desno_kraj);

                    bool_prst_gore = false;//DA BI SE SMANJILA UPOTREBA UPDATE FUNKCIJE

                    if (objekat_koji_se_pomera.localPosition != krajnja_pozicija_objekta_koji_se_pomera)
                    {
                        objekat_koji_se_pomera.localPosition = krajnja_pozicija_objekta_koji_se_pomera;
                    }
                }
            }

            // Hard limit: an object more than 2 past either end is put back at that distance,
            // using x and z from the drag target, and aimed at that end.
            if(objekat_koji_se_pomera.localPosition.y > (desno_kraj + 2f))
            {
                trenutna_pozicija_objekta_koji_se_pomera.y = (desno_kraj + 2f);
                objekat_koji_se_pomera.localPosition = trenutna_pozicija_objekta_koji_se_pomera;
                krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj;
            }
            else if (objekat_koji_se_pomera.localPosition.y < (levo_kraj - 2f))
            {
                trenutna_pozicija_objekta_koji_se_pomera.y = (levo_kraj - 2f);
                objekat_koji_se_pomera.localPosition = trenutna_pozicija_objekta_koji_se_pomera;
                krajnja_pozicija_objekta_koji_se_pomera.y = levo_kraj;
            }
        }

    }
}
